/*
 * Passes a single Color, FrameColor, to event handlers.
 */
using System;
using System.Drawing;

namespace BeltaFen.Desktop.EventArgs
{
    public class FrameColorChangedEventArgs : System.EventArgs
    {
        public Color FrameColor { get; set; }
    }
}
