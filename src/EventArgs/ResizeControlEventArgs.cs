/*
 * Passes a width and a height to event handlers.
 */
namespace BeltaFen.Desktop.EventArgs
{
    public class ResizeControlEventArgs : System.EventArgs
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
