/*
 * Carries an OpenFileDialog instance as the event payload to the handler.
 */
using System;
using System.Windows.Forms;

using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal class OpenFileDialogEventArgs : TypedEventArgs<OpenFileDialog>
    {
        public OpenFileDialogEventArgs (OpenFileDialog result)
            : base (result)
        {
        }
    }
}
