/*
 * Wraps a list of Message objects as the Data of a TypedEventArgs.
 */
using BeltaFen.Desktop.Models.Bluetooth;
using System.Collections.Generic;

namespace BeltaFen.Desktop.EventArgs
{
    class MessageInputDetectedEventArgs : TypedEventArgs<List<Message>>
    {
        internal MessageInputDetectedEventArgs(List<Message> data) : base(data)
        {
        }
    }
}
