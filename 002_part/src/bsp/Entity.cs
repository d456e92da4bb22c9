/*
 * Holds one map entity's key/value pairs and reads typed values from them, with each missing key
 * giving a default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace bsp
{
    public class Entity
    {
        public Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string key] => values.TryGetValue(key, out var v) ? v : null;

        /// <summary>
        /// A missing key yields an empty array; a word that isn't a number makes float.Parse throw.
        /// </summary>
        float[] Floats(string key) => (this[key] ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();

        public Color PropertyColor(string key)
        {
            var f = Floats(key);
            // Components run from 0 to 255: "255 128 0" gives (1, 0.502, 0). Fewer than three
            // numbers give white.
            return f.Length < 3 ? Color.white : new Color(f[0] / 255, f[1] / 255, f[2] / 255);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => values.GetEnumerator();

        /// <summary>
        /// A leading * is dropped and the value is truncated: "*3" gives 3 and "2.7" gives 2. A
        /// missing or unparsable value returns defaultValue.
        /// </summary>
        public int PropertyInteger(string key, int defaultValue = 0) =>
            float.TryParse(this[key]?.TrimStart('*'), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? (int)f : defaultValue;

        public Vector3 PropertyAngles(string key)
        {
            var f = Floats(key);
            return f.Length < 3 ? Vector3.zero : new Vector3(f[0], f[1], f[2]);
        }

        public Vector3 PropertyVector3(string key)
        {
            var f = Floats(key);
            // Swaps the last two components like BSPModel's vertex read, but without its 0.03
            // scale.
            return f.Length < 3 ? Vector3.zero : new Vector3(f[0], f[2], f[1]);
        }
    }
}
