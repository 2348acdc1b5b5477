/*
 * Passes an X and Y location to event handlers.
 */
namespace BeltaFen.Desktop.EventArgs
{
    public class MoveControlEventArgs : System.EventArgs
    {
        public int LocationX { get; set; }
        public int LocationY { get; set; }
    }
}
