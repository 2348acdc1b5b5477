/*
 * Provides a process-wide static event and a method that raises it for any sender with the given
 * args.
 */
using System;

namespace BeltaFen.Desktop.Views.EventArgs
{
    internal static class SecondaryScreenResetEventArgs
    {
        public static event EventHandler OnSecondaryScreenResetEvent;
        public static void TriggerSecondaryScreenResetEvent (object sender, System.EventArgs args)
        {
            // Does nothing when no handler is attached.
            OnSecondaryScreenResetEvent?.Invoke (sender, args);
        }
    }
}
