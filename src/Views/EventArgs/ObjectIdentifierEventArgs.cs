/*
 * Carries a category name, used to tell which category was chosen.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal class ObjectIdentifierEventArgs : TypedEventArgs<string>
    {
        internal ObjectIdentifierEventArgs (string name)
            : base (name)
        {
        }
    }
}
