/*
 * Declares an internal ScreenOutput class that has no members.
 */
namespace BeltaFen.Desktop
{
    #region ScreenOutput

    internal class ScreenOutput
    {
    }

    #endregion
}
