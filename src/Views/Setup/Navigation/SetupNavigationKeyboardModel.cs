/*
 * Editable keyboard device row for the setup navigation view, checked by
 * SetupNavigationDeviceModelValidator through the FluentValidation attribute. Name, Code and
 * KeyboardCaptionerName raise change notifications only when their text actually changes.
 * DomainModel links the row to the KeyboardDevice it edits. FromDomainModel builds sorted rows
 * from the application's keyboard collection.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Setup.Navigation.Validators;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    [Validator(typeof(SetupNavigationDeviceModelValidator))]
    internal class SetupNavigationKeyboardModel : ModelBase
    {
        #region Fields

        private string name;
        private string code;
        private string keyboardCaptionerName;

        #endregion Fields

        #region Properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // The comparison is ordinal, so a change in case alone counts as a change and
                // raises a notification.
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                object oldValue = Name;
                name = value;
                object newValue = Name;

                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                if (string.Equals(code, value, StringComparison.Ordinal))
                {
                    return;
                }

                object oldValue = Code;
                code = value;
                object newValue = Code;

                OnPropertyChanged(nameof(Code), oldValue, newValue);
            }
        }

        public string KeyboardCaptionerName
        {
            get
            {
                return keyboardCaptionerName;
            }
            set
            {
                if (string.Equals(keyboardCaptionerName, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Old and new values are read through the getter so that the notification carries
                // exactly what the property returns.
                object oldValue = KeyboardCaptionerName;
                keyboardCaptionerName = value;
                object newValue = KeyboardCaptionerName;

                OnPropertyChanged(nameof(KeyboardCaptionerName), oldValue, newValue);
            }
        }

        /// <summary>
        /// Set only by the constructor that takes a collection. Rows built by FromDomainModel leave
        /// it null.
        /// </summary>
        internal KeyboardDeviceCollectionDomainModel CollectionDomainModel;
        /// <summary>
        /// For an existing device this is the KeyboardDevice the row was built from. For a new row
        /// it is a fresh, empty KeyboardDevice.
        /// </summary>
        internal KeyboardDevice DomainModel;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Starts a new keyboard row that is bound to a collection but has an empty device behind
        /// it.
        /// </summary>
        internal SetupNavigationKeyboardModel(KeyboardDeviceCollectionDomainModel collectionDomainModel)
        {
            CollectionDomainModel = collectionDomainModel;
            DomainModel = new KeyboardDevice();
        }

        internal SetupNavigationKeyboardModel()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Reads keyboards from ApplicationContext.Instance.Model rather than from a parameter. The
        /// object initializer runs each property setter, so the notification path runs during
        /// construction. OrderBy sorts by Name with the default string comparer, and rows with
        /// equal names keep their collection order.
        /// </summary>
        internal static List<SetupNavigationKeyboardModel> FromDomainModel()
        {
            IEnumerable<KeyboardDevice> keyboardDevices = ApplicationContext.Instance.Model.Keyboards.Items;

            List<SetupNavigationKeyboardModel> viewModels = keyboardDevices
                .Select
                (
                    device => new SetupNavigationKeyboardModel()
                    {
                        Name = device.Name,
                        Code = device.Code,
                        KeyboardCaptionerName = device.KeyboardCaptionerName,
                        DomainModel = device,
                    }
                )
                .OrderBy(x => x.Name)
                .ToList();

            return viewModels;
        }

        #endregion Methods
    }
}
