/*
 * Editable list row for the setup navigation view, checked by SetupNavigationListModelValidator.
 * ActiveCaptionerId, Name and Value each raise a change notification only when their value
 * differs. FromDomainModel turns a list collection into rows and puts a "None" row first.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Setup.Navigation.Validators;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    [Validator(typeof(SetupNavigationListModelValidator))]
    internal class SetupNavigationListModel : ModelBase
    {
        #region Fields

        private int activeCaptionerId;
        private string name;
        private string value;

        #endregion Fields

        #region Properties

        public int ActiveCaptionerId
        {
            get
            {
                return activeCaptionerId;
            }
            set
            {
                // Plain integer comparison: assigning the same Id raises no notification.
                if (activeCaptionerId == value)
                {
                    return;
                }

                object oldValue = ActiveCaptionerId;
                activeCaptionerId = value;
                object newValue = ActiveCaptionerId;

                OnPropertyChanged(nameof(ActiveCaptionerId), oldValue, newValue);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Ordinal comparison, so names that differ only in case count as different.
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

        public string Value
        {
            get
            {
                // The field is written as this.value because, inside the setter, value refers to
                // the incoming argument.
                return this.value;
            }
            set
            {
                // Here this.value is the stored text and value is the new one. Mixing them up
                // would make the check compare the argument with itself.
                if (string.Equals(this.value, value, StringComparison.Ordinal))
                {
                    return;
                }

                object oldValue = Value;
                this.value = value;
                object newValue = Value;

                OnPropertyChanged(nameof(Value), oldValue, newValue);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// ActiveCaptionerId is not set, so every row starts at 0. Rows keep the collection order.
        /// For lists X and Y, the result is "- None -" (Value null), X, Y.
        /// </summary>
        internal static List<SetupNavigationListModel> FromDomainModel(ListCollectionDomainModel domainModel)
        {
            List<SetupNavigationListModel> viewModels = domainModel.Items
                .Select
                (
                    list => new SetupNavigationListModel()
                    {
                        Name = list.Name,
                        Value = list.Name
                    }
                )
                .ToList();

            // The "None" row's Value is null, which sets it apart from real lists. Its text is a
            // literal and is not looked up in the resources.
            viewModels.Insert(0, new SetupNavigationListModel() { Name = "- None -", Value = null });

            return viewModels;
        }

        #endregion Methods
    }
}
