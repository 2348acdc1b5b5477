using System;
using System.Collections.Generic;

namespace BeltaFen.Desktop.Extensions
{
    static class DictionaryExtension
    {
        /// <summary>
        /// Adds the key, or overwrites its value; an existing key never throws.
        /// </summary>
        public static void CreateNewOrUpdateExisting<TKey, TValue>(this IDictionary<TKey, TValue> map,
                                                          TKey key, TValue value)
        {
            map[key] = value;
        }

        /// <summary>
        /// Compares keys and then values. Values use Equals, so reference types without an Equals
        /// override match only by identity.
        /// </summary>
        public static bool DictionaryEquals<TKey, TValue>(this IDictionary<TKey, TValue> x, IDictionary<TKey, TValue> y)
        {
            // Ref. two dictionaries to null:
            if (y == null)
            {
                // Same if both are null references. Otherwise, not.
                return x == null;
            }
            // At this point, y is not null. Not equal if x is a null reference.
            if (x == null)
            {
                return false;
            }
            // True if x and y reference the same object.
            if (x == y)
            {
                return true;
            }
            // At this point, x and y are different, distinct, non-null objects.
            // True if they have the same number of key-value pairs.
            if (x.Count != y.Count)
            {
                return false;
            }
            // At this point, x and y are refer to non-null objects having same number of key-value pairs.
            foreach (var key in x.Keys)
            {
                if (!y.ContainsKey(key))
                {
                    // When x has a key-value pair that y hasn't, they are not equal
                    return false;
                }
            }
            // At this point, x and y have the same number of key-value pairs, and all the keys
            // in x are present in y also.
            // Lastly, determine if the values for each key pair are equal
            foreach (var key in x.Keys)
            {
                // Values in x must be non-null, because Equals is called on them.
                if (!x[key].Equals(y[key]))
                {
                    return false;
                }
            }

            // Return true when
            // x and y reference the same key-value pair set
            // x and y refer to distinct non-null key-value pair sets that are identical
            return true;
        }
    }
}
