/*
 * An event argument with no data; the event only signals that something happened.
 */
namespace BeltaFen.Desktop.Views.EventArgs
{
    internal class ControllerActionEventArgs : System.EventArgs
    {
        public ControllerActionEventArgs() : base() { }
    }
}
