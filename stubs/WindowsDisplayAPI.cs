// Stand-in for the WindowsDisplayAPI package (Windows display configuration, not served): the
// displays and their path targets are built from System.Windows.Forms.Screen.AllScreens.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WindowsDisplayAPI
{
    public class Display
    {
        public string DisplayName { get; private set; }
        public string DevicePath { get; private set; }
        public bool IsGDIPrimary { get; private set; }
        public bool IsAvailable => true;

        public static IEnumerable<Display> GetDisplays()
        {
            return Screen.AllScreens.Select((screen, index) => new Display
            {
                DisplayName = screen.DeviceName,
                DevicePath = DevicePathOf(index),
                IsGDIPrimary = screen.Primary
            });
        }

        internal static string DevicePathOf(int index) => $@"\\?\DISPLAY#STANDIN{index}#{index}";
    }
}

namespace WindowsDisplayAPI.DisplayConfig
{
    public class PathDisplayTarget
    {
        public string DevicePath { get; private set; }
        public string FriendlyName { get; private set; }

        /// <summary>
        /// FriendlyName is only the screen's position in Screen.AllScreens, not the monitor's own
        /// name that the package reports.
        /// </summary>
        public static IEnumerable<PathDisplayTarget> GetDisplayTargets()
        {
            return Screen.AllScreens.Select((screen, index) => new PathDisplayTarget
            {
                DevicePath = Display.DevicePathOf(index),
                FriendlyName = $"Display {index}"
            });
        }
    }
}
