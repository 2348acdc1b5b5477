/*
 * Holds no event data of its own. It is a static hub of three events that are shared across the
 * process: any code can subscribe to them and raise them through the matching Trigger method. Each
 * Trigger does nothing when no handler is attached, and handlers stay attached until they are
 * removed.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class CaptionerChangeDetectedEventArgs
    {
        public static event EventHandler OnScreenStatusChangeDetectedEvent;
        public static event EventHandler OnScreenSpeakerChangeDetectedEvent;
        public static event EventHandler OnCreatedEvent;

        public static void TriggerScreenStatusChangeDetectedEvent(object sender, System.EventArgs args)
        {
            OnScreenStatusChangeDetectedEvent?.Invoke(sender, args);
        }
        public static void TriggerScreenSpeakerChangeDetectedEvent(object sender, System.EventArgs args)
        {
            OnScreenSpeakerChangeDetectedEvent?.Invoke(sender, args);
        }
        public static void TriggerCreatedEvent(object sender, System.EventArgs args)
        {
            OnCreatedEvent?.Invoke(sender, args);
        }
    }
}
