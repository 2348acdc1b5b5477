/*
 * Holds one static event that any code can raise through TriggerCaptioningResetEvent.
 */
using System;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal static class CaptioningResetEventArgs
    {
        public static event EventHandler OnCaptioningResetEvent;

        public static void TriggerCaptioningResetEvent(object sender, System.EventArgs args)
        {
            // When no handler is attached, Invoke is skipped and nothing happens.
            OnCaptioningResetEvent?.Invoke(sender, args);
        }
    }
}
