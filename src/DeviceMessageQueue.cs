using System;
using System.Collections.Concurrent;

namespace BeltaFen.Desktop
{
    /// <summary>
    /// A connected phone and the messages waiting to be written to it.
    /// </summary>
    internal class DeviceMessageQueue
    {
        public Guid AppUid { get; set; }
        public ulong DeviceAddress { get; set; }
        public string DeviceId { get; set; }
        public bool IsConnected { get; set; }
        public Models.Bluetooth.ReadResult ReadResult { get; set; }
        public ConcurrentQueue<Models.Bluetooth.Message> Messages { get; set; }
    }
}
