/*
 * Holds the secondary screen frame's size and position for the settings view, with validation
 * rules attached through the FluentValidation Validator attribute that names
 * SessionSettingsModelValidator. Each setter reports a change, with old and new values, only when
 * the value actually differs. FromDomainModel copies the four values from the domain model into a
 * new instance.
 */
using FluentValidation;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Settings.Validators;

namespace BeltaFen.Desktop.Views.Settings
{
    [Validator(typeof(SessionSettingsModelValidator))]
    internal class SessionSettingsModel : ModelBase
    {
        private int secondaryScreenFrameWidth;
        public int SecondaryScreenFrameWidth
        {
            get => secondaryScreenFrameWidth;
            set
            {
                // The equality guard keeps repeated writes of the same value from raising
                // notifications. The old value is read before the field is written, so changing
                // the width from 800 to 1024 reports 800 then 1024. The other three setters follow
                // the same steps.
                if (secondaryScreenFrameWidth == value) return;
                var oldValue = SecondaryScreenFrameWidth;
                secondaryScreenFrameWidth = value;
                var newValue = SecondaryScreenFrameWidth;
                OnPropertyChanged(nameof(SecondaryScreenFrameWidth), oldValue, newValue);
            }
        }

        private int secondaryScreenFrameHeight;
        public int SecondaryScreenFrameHeight
        {
            get => secondaryScreenFrameHeight;
            set
            {
                if (secondaryScreenFrameHeight == value) return;
                var oldValue = SecondaryScreenFrameHeight;
                secondaryScreenFrameHeight = value;
                var newValue = SecondaryScreenFrameHeight;
                OnPropertyChanged(nameof(SecondaryScreenFrameHeight), oldValue, newValue);
            }
        }

        private int secondaryScreenFrameLocationX;
        public int SecondaryScreenFrameLocationX
        {
            get => secondaryScreenFrameLocationX;
            set
            {
                if (secondaryScreenFrameLocationX == value) return;
                var oldValue = SecondaryScreenFrameLocationX;
                secondaryScreenFrameLocationX = value;
                var newValue = SecondaryScreenFrameLocationX;
                OnPropertyChanged(nameof(SecondaryScreenFrameLocationX), oldValue, newValue);
            }
        }

        private int secondaryScreenFrameLocationY;
        public int SecondaryScreenFrameLocationY
        {
            get => secondaryScreenFrameLocationY;
            set
            {
                if (secondaryScreenFrameLocationY == value) return;
                var oldValue = SecondaryScreenFrameLocationY;
                secondaryScreenFrameLocationY = value;
                var newValue = SecondaryScreenFrameLocationY;
                OnPropertyChanged(nameof(SecondaryScreenFrameLocationY), oldValue, newValue);
            }
        }

        internal static SessionSettingsModel FromDomainModel(SessionSettingsDomainModel domainModel)
        {
            // The object initializer runs the setters, so a domain value of 0 leaves the field at
            // its default and raises no notification, while any other value goes through
            // OnPropertyChanged during construction.
            var model = new SessionSettingsModel
            {
                SecondaryScreenFrameWidth = domainModel.SecondaryScreenFrameWidth,
                SecondaryScreenFrameHeight = domainModel.SecondaryScreenFrameHeight,
                SecondaryScreenFrameLocationX = domainModel.SecondaryScreenFrameLocationX,
                SecondaryScreenFrameLocationY = domainModel.SecondaryScreenFrameLocationY
            };
            return model;
        }
    }
}
