/*
 * A static hub for one event shared across the process. Any code can raise it through the trigger,
 * which does nothing when nobody is subscribed.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    static class SpeakersNameHiddenStateChangedEventArgs
    {
        public static event EventHandler OnSpeakersNameHiddenStateChangedEvent;

        public static void TriggerSpeakersNameHiddenStateChangedEvent(object sender, System.EventArgs args)
        {
            OnSpeakersNameHiddenStateChangedEvent?.Invoke(sender, args);
        }
    }
}
