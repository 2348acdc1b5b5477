/*
 * Wraps the clicked Button in a typed event argument, so handlers receive the button itself.
 */
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal class ButtonListItemClickEventArgs : BeltaFen.Desktop.EventArgs.TypedEventArgs<Button>
    {
        internal ButtonListItemClickEventArgs(Button button)
            : base(button)
        { }
    }
}
