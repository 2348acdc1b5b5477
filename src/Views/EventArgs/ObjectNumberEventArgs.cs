/*
 * Carries an integer index as the event payload.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal class ObjectNumberEventArgs : TypedEventArgs<int>
    {
        internal ObjectNumberEventArgs (int index)
            : base (index)
        {
        }
    }
}
