/*
 * Marks moving, resizing or both at once, with Move as the default 0.
 */
namespace BeltaFen.Desktop.Enums
{
    public enum MouseWorkType
    {
        Move = 0,
        Resize = 1,
        MoveAndResize = 2
    }
}
