/*
 * Carries a session pin string as the Data of a TypedEventArgs.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class NewSessionPinGeneratedEventArgs : TypedEventArgs<string>
    {
        internal NewSessionPinGeneratedEventArgs(string sesionPin) : base(sesionPin)
        {
        }
    }
}
