/*
 * A static hub for one event shared across the process. The trigger passes sender and args on and
 * does nothing without subscribers.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    static class CaptionerListResetEventArgs
    {
        public static event EventHandler OnCaptionerListResetEvent;

        public static void TriggerCaptionerListResetEvent(object sender, System.EventArgs args)
        {
            OnCaptionerListResetEvent?.Invoke(sender, args);
        }
    }
}
