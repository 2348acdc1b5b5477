/*
 * A static hub for one event shared across the process. The trigger passes sender and args on and
 * does nothing without subscribers.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    static class SpeakerListResetEventArgs
    {
        public static event EventHandler OnSpeakerListResetEvent;

        public static void TriggerSpeakerListResetEvent(object sender, System.EventArgs args)
        {
            OnSpeakerListResetEvent?.Invoke(sender, args);
        }
    }
}
