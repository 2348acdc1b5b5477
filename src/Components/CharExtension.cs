/*
 * Extension methods that test whether a char occurs in a sequence, via LINQ Contains, or does not.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Components
{
    static class CharExtension
    {
        public static bool IsIn(this char x, IEnumerable<char> y)
        {
            return y.Contains(x);
        }
        public static bool NotIn(this char x, IEnumerable<char> y)
        {
            return !y.Contains(x);
        }
    }
}
