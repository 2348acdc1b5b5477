/*
 * Wraps a list of KeyboardDevice objects as the Data of a TypedEventArgs. The list reference
 * itself is stored, not a copy.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using System.Collections.Generic;

namespace BeltaFen.Desktop.EventArgs
{
    class InputDevicesEventArgs : TypedEventArgs<List<KeyboardDevice>>
    {
        internal InputDevicesEventArgs(List<KeyboardDevice> data) : base(data)
        {
        }
    }
}
