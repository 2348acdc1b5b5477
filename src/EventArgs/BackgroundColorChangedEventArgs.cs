/*
 * Passes a single Color, BackgroundColor, to event handlers.
 */
using System;
using System.Drawing;

namespace BeltaFen.Desktop.EventArgs
{
    public class BackgroundColorChangedEventArgs : System.EventArgs
    {
        public Color BackgroundColor { get; set; }
    }
}
