/*
 * Base for event arguments that carry one value of type T in the read-only Data field.
 */
using WindowsDisplayAPI;

namespace BeltaFen.Desktop.EventArgs
{
    class TypedEventArgs<T> : System.EventArgs
    {
        internal readonly T Data;
        internal TypedEventArgs(T data)
        {
            Data = data;
        }
    }
}
