/*
 * Describes one display device by friendly name, display name and ScreenType, and can carry a list
 * of Windows Forms Screen objects. Each property notifies through OnPropertyChanged with old and
 * new values only when the value differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;

namespace BeltaFen.Desktop.Models
{
    class ScreenDevice : NamedDomainModel
    {
        private string _friendlyName;
        private string _displayName;
        private ScreenType _screenType;
        private List<Screen> _allScreens = null;
		
        /// <summary>
        /// With the default null argument, AllScreens stays null and no notification is raised. A
        /// non-null list goes through the setter and notifies during construction.
        /// </summary>
        public ScreenDevice(List<Screen> allScreens = null)
        {
            AllScreens = allScreens;
        }

        public string FriendlyDeviceName
        {
            get
            {
                return _friendlyName;
            }
            set
            {
                // Ordinal comparison, so names that differ only in case count as a change.
                if (!string.Equals(_friendlyName, value, StringComparison.Ordinal))
                {
                    var oldValue = FriendlyDeviceName;
                    _friendlyName = value;
                    OnPropertyChanged(nameof(FriendlyDeviceName), oldValue, FriendlyDeviceName);
                }
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                if (!string.Equals(_displayName, value, StringComparison.Ordinal))
                {
                    var oldValue = DisplayName;
                    _displayName = value;
                    OnPropertyChanged(nameof(DisplayName), oldValue, DisplayName);
                }
            }
        }

        public ScreenType ScreenType
        {
            get
            {
                return _screenType;
            }
            set
            {
                if (_screenType != value)
                {
                    var oldValue = ScreenType;
                    _screenType = value;
                    OnPropertyChanged(nameof(ScreenType), oldValue, ScreenType);
                }
            }
        }

        public List<Screen> AllScreens
        {
            get
            {
                return _allScreens;
            }
            set
            {
                // List<Screen> does not override Equals, so this is a reference check. The same
                // list mutated in place never notifies, while a new list with equal contents does.
                if (!Equals(_allScreens, value))
                {
                    var oldValue = AllScreens;
                    _allScreens = value;
                    OnPropertyChanged(nameof(AllScreens), oldValue, AllScreens);
                }
            }
        }
    }
}
