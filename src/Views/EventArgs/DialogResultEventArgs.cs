/*
 * Carries the DialogResult of the button that submitted a dialog.
 */
using System;
using System.Windows.Forms;

using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal class DialogResultEventArgs : TypedEventArgs<DialogResult>
    {
        public DialogResultEventArgs (DialogResult result)
            : base (result)
        {
        }
    }
}
