// Stand-in for fastJSON: hands on to System.Text.Json with fields included.
using System.Text.Json;

namespace fastJSON
{
    public static class JSON
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJSON(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T DeepCopy<T>(T obj) => ToObject<T>(ToJSON(obj));
        public static T ToObject<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
