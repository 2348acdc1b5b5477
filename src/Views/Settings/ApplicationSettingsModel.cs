/*
 * Holds the editable application settings (three colours, font name and weight, footer flag) as a
 * change-reporting view model. Each setter returns early on an equal value; otherwise it stores
 * the new value and calls OnPropertyChanged with the property name and the old and new values.
 * FromDomainModel fills a new instance through those same setters, so a change call runs for each
 * value that differs from the field's default. KeyBindingDomainLikeModel pairs a key binding type
 * with a keyboard shortcut model.
 */
using System;
using FluentValidation;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Settings.Validators;
using System.Drawing;


namespace BeltaFen.Desktop.Views.Settings
{
    /// <summary>
    /// The FluentValidation Validator attribute ties ApplicationSettingsModelValidator to this type
    /// for code that finds validators through attributes.
    /// </summary>
    [Validator(typeof(ApplicationSettingsModelValidator))]
    internal class ApplicationSettingsModel : ModelBase
    {
        private Color backGroundColor;
        private Color foreGroundColor;
        private Color frameColor;
        private int fontWeight;
        private string fontName;
        private bool showFooter;


        public Color BackgroundColor
        {
            get => backGroundColor;
            set
            {
                // Color's == also compares the name and known-colour state, so Color.Red and
                // Color.FromArgb(255, 0, 0) count as different and still report a change.
                if (backGroundColor == value) return;
                // Reading the getter before the assignment is what lets the old value reach
                // OnPropertyChanged.
                var oldValue = BackgroundColor;
                backGroundColor = value;
                OnPropertyChanged(nameof(BackgroundColor), oldValue, BackgroundColor);
            }
        }

        public Color ForegroundColor
        {
            get => foreGroundColor;
            set
            {
                if (foreGroundColor == value) return;
                var oldValue = ForegroundColor;
                foreGroundColor = value;
                OnPropertyChanged(nameof(ForegroundColor), oldValue, ForegroundColor);
            }
        }
        public Color FrameColor
        {
            get => frameColor;
            set
            {
                if (frameColor == value) return;
                var oldValue = FrameColor;
                frameColor = value;
                OnPropertyChanged(nameof(FrameColor), oldValue, FrameColor);
            }
        }
        public int FontWeight
        {
            get => fontWeight;
            set
            {
                if (fontWeight == value) return;
                var oldValue = FontWeight;
                fontWeight = value;
                OnPropertyChanged(nameof(FontWeight), oldValue, FontWeight);
            }
        }
        public string FontName
        {
            get => fontName;
            set
            {
                // The comparison is ordinal, so "Arial" to "arial" reports a change while null to
                // null does not.
                if (String.Equals(fontName, value, StringComparison.Ordinal)) return;
                var oldValue = FontName;
                fontName = value;
                OnPropertyChanged(nameof(FontName), oldValue, FontName);
            }
        }
        
        public bool ShowFooter
        {
            get => showFooter;
            set
            {
                if (showFooter == value) return;
                var oldValue = ShowFooter;
                showFooter = value;
                OnPropertyChanged(nameof(ShowFooter), oldValue, ShowFooter);
            }
        }

        /// <summary>
        /// A null domainModel throws a NullReferenceException at the first property read.
        /// </summary>
        internal static ApplicationSettingsModel FromDomainModel(ApplicationSettingsDomainModel domainModel)
        {
            return new ApplicationSettingsModel
            {
                BackgroundColor = domainModel.BackgroundColor,
                ForegroundColor = domainModel.ForegroundColor,
                FrameColor = domainModel.FrameColor,
                FontName = domainModel.FontName,
                FontWeight = domainModel.FontWeight,
                ShowFooter = domainModel.ShowFooter
            };
        }
    }

    /// <summary>
    /// These are plain auto-properties, so setting them reports no change.
    /// </summary>
    internal class KeyBindingDomainLikeModel
    {
        public  Enums.KeyBindingType Name { get; set; }
        public KeyboardShortcutModel KeyboardShortcut { get; set; }
    }
}
