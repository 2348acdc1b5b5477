/*
 * Wraps a Windows Forms Keys value as the Data of a TypedEventArgs.
 */
using System;
using System.Windows.Forms;

namespace BeltaFen.Desktop.EventArgs
{
    class KeyboardCommandActivatedEventArgs : TypedEventArgs<Keys>
    {
        internal KeyboardCommandActivatedEventArgs(Keys data) : base(data)
        {
        }
    }
}
