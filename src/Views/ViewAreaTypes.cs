/*
 * Names the regions of a view, with Unknown as the default 0.
 */
namespace BeltaFen.Desktop.Views
{
    internal enum ViewAreaTypes
    {
        Unknown = 0,
        Left = 1,
        Right = 2,
        Center = 3,
        Bottom = 4
    }
}
