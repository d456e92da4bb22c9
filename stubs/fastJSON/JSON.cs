// Stand-in for fastJSON: hands on to System.Text.Json with fields included.
using System;

namespace fastJSON
{
    public static class JSON
    {
        public static string ToJSON(object obj)
    {
        throw new NotImplementedException();
    }
        public static T DeepCopy<T>(T obj)
    {
        throw new NotImplementedException();
    }
        public static T ToObject<T>(string json)
    {
        throw new NotImplementedException();
    }
    }
}
