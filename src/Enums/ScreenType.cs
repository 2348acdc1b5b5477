/*
 * Classifies a screen's role; the default value 0 is Unknown.
 */
namespace BeltaFen.Desktop.Enums
{
    public enum ScreenType
    {
        Unknown = 0,
        Primary = 1,
        Secondary = 2,
        Unused = 3,
        Fixed = 4,
        NonPrimary = 5
    }
}
