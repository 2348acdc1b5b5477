/*
 * Passes a single Color, ForegroundColor, to event handlers.
 */
using System;
using System.Drawing;

namespace BeltaFen.Desktop.EventArgs
{
    public class ForegroundColorChangedEventArgs : System.EventArgs
    {
        public Color ForegroundColor { get; set; }
    }
}
