/*
 * Holds a device name and a localized monitor-type label for binding. Each setter raises a change
 * notification carrying the old and new values, and only when the value really changes. A static
 * factory builds the list of selectable monitor types from the navigation view's resources.
 */
using System;
using System.Collections.Generic;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Views.Setup.Navigation.Validators;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    [Validator(typeof(SetupNavigationScreenStatusModelValidator))]
    internal class SetupNavigationScreenStatusModel : ModelBase
    {
        private string activeDevice;
        public string ActiveDevice
        {
            get => activeDevice;
            set
            {
                // Ordinal comparison means a case-only difference still counts as a change, while
                // assigning an identical string raises nothing.
                if (string.Equals(activeDevice, value, StringComparison.Ordinal)) return;

                var oldValue = activeDevice;
                activeDevice = value;
                OnPropertyChanged(nameof(ActiveDevice), oldValue, ActiveDevice);
            }
        }

        private string monitorTypeString;
        public string MonitorTypeString
        {
            get => monitorTypeString;
            set
            {
                if (string.Equals(monitorTypeString, value, StringComparison.Ordinal)) return;

                var oldValue = monitorTypeString;
                monitorTypeString = value;
                OnPropertyChanged(nameof(MonitorTypeString), oldValue, MonitorTypeString);
            }
        }

        /// <summary>
        /// Returns entries in the fixed order Unused, Primary, Secondary, with ActiveDevice left
        /// null. Each label is looked up by the enum member's name, so ScreenType.Primary reads the
        /// resource keyed "Primary".
        /// </summary>
        internal static List<SetupNavigationScreenStatusModel> FromEnum()
        {
            // Resources come from SetupNavigationView's resource set, resolved for the current UI
            // culture.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupNavigationView));
            var response = new List<SetupNavigationScreenStatusModel>
            {
                new SetupNavigationScreenStatusModel
                {
                    MonitorTypeString = resources.GetString(ScreenType.Unused.ToString())
                },
                new SetupNavigationScreenStatusModel
                {
                    MonitorTypeString = resources.GetString(ScreenType.Primary.ToString())
                },
                new SetupNavigationScreenStatusModel
                {
                    MonitorTypeString = resources.GetString(ScreenType.Secondary.ToString())
                },
            };

            return response;
        }
    }
}
