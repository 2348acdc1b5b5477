/*
 * Carries a Windows Forms Message, copied in because it is a struct, and a Cancel flag. Cancel
 * starts false and handlers can set it.
 */
using System;
using System.Windows.Forms;

namespace BeltaFen.Desktop.EventArgs
{
    class WindowMessageEventArgs : System.EventArgs
    {
        internal readonly Message Message;
        internal bool Cancel = false;
        internal WindowMessageEventArgs(Message message)
        {
            Message = message;
        }
    }
}
