/*
 * Reads quoted key/value entities from entity text one at a time. p is a cursor shared by
 * ReadEntity and Next, so each call continues where the last one stopped, and null marks the end.
 */
namespace bsp
{
    public class EntityParser
    {
        string text;
        int p;

        public EntityParser(string text)
        {
            this.text = text;
        }

        public Entity ReadEntity()
        {
            var start = text.IndexOf('{', p);
            if (start < 0) return null;
            p = start;
            var entity = new Entity();
            for (string key; (key = Next()) != null;)
                entity.values[key] = Next();
            return entity;
        }

        string Next()
        {
            int q = text.IndexOf('"', p), end = text.IndexOf('}', p);
            // A '}' before the next quote ends the entity: the cursor moves past it and null stops
            // the key loop. A key left without a value is stored as null.
            if (q < 0 || end >= 0 && end < q)
            {
                p = end < 0 ? text.Length : end + 1;
                return null;
            }
            p = text.IndexOf('"', q + 1) + 1;
            return text.Substring(q + 1, p - q - 2);
        }
    }
}
