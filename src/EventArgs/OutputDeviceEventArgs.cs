/*
 * Wraps one ScreenDevice as the Data of a TypedEventArgs.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class OutputDeviceEventArgs : TypedEventArgs<ScreenDevice>
    {
        internal OutputDeviceEventArgs(ScreenDevice data) : base(data)
        {
        }
    }
}
