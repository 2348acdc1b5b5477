/*
 * Adds set-like helpers to List<T>, using the default equality of T. AddWithNoDuplicates appends
 * only when no equal element exists and reports whether it did. ToggleElement removes every equal
 * copy if one exists, or else appends one.
 */
using System;
using System.Collections.Generic;

namespace BeltaFen.Desktop.Extensions
{
    public static class ListExtension
    {
        public static bool AddWithNoDuplicates<T>(this List<T> list, T element)
        {
            if (list.Contains(element))
            {
                return false;
            }
            list.Add(element);
            return true;
        }

        public static void ToggleElement<T>(this List<T> list, T element)
        {
            if(list.Contains(element))
            {
                list.RemoveAll((i) => i.Equals(element));
            }
            else
            {
                list.Add(element);
            }
        }
    }
}
