/*
 * Mapping modes for the Win32 MapVirtualKey call, typed uint to match its parameter.
 */
namespace BeltaFen.Desktop.Native
{
    internal enum MapVirtualKeyMappingTypes : uint
    {
        MAPVK_VK_TO_VSC = 0,
        MAPVK_VSC_TO_VK = 1,
        MAPVK_VK_TO_CHAR = 2,
        MAPVK_VSC_TO_VK_EX = 3,
        MAPVK_VK_TO_VSC_EX = 4
    }
}
