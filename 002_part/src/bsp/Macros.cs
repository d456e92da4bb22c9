/*
 * Finds every distinct "Assets/….unity" scene path that appears as ASCII text anywhere in the
 * bytes, in first-seen order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace bsp
{
    public static class Macros
    {
        public static IEnumerable<string> GetAllScenePaths(byte[] bsp) =>
            Regex.Matches(Encoding.ASCII.GetString(bsp), @"Assets/[\w/ .-]+?\.unity").Select(a => a.Value).Distinct();
    }
}
