/*
 * A static hub for one event shared across the process. The trigger passes sender and args on and
 * does nothing when none are attached.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    static class HighlightKeyboardEventArgs
    {
        public static event EventHandler OnHighlightKeyboardEvent;

        public static void TriggerHighlightKeyboardEvent(object sender, System.EventArgs args)
        {
            OnHighlightKeyboardEvent?.Invoke(sender, args);
        }
    }
}
