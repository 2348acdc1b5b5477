/*
 * Passes a location, a size, and the parent's width and height to event handlers in one object.
 */
namespace BeltaFen.Desktop.EventArgs
{
    public class ResizeEventArgs : System.EventArgs
    {
        public int LocationX { get; set; }
        public int LocationY { get; set; }
        public int ParentHeight { get; set; }
        public int ParentWidth { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
