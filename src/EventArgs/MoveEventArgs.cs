/*
 * Passes an X and Y location, together with the parent's width and height, to event handlers.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    public class MoveEventArgs : System.EventArgs
    {
        public int LocationX { get; set; }
        public int LocationY { get; set; }
        public int ParentHeight { get; set; }
        public int ParentWidth { get; set; }
    }
}
