/*
 * Holds the name typed into the add-preset form, together with the collection and domain model
 * that ListAddPresetModelValidator, linked by the attribute, checks it against. Name raises change
 * notification with its old and new values, and only when the value really changes.
 */
using System;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.List.AddPreset
{
    [Validator(typeof(ListAddPresetModelValidator))]
    internal class ListAddPresetModel : ModelBase
    {
        #region Fields

        private string name;

        #endregion


        #region Properties

        internal PresetCollectionDomainModel CollectionDomainModel;
        /// <summary>
        /// Handed to the collection's IsUnique together with the name.
        /// </summary>
        internal PresetDomainModel DomainModel;

        #endregion


        #region Binding Properties

        public string Name
        {
            get => this.name;
            set
            {
                // Comparison is ordinal, so "abc" to "ABC" counts as a change, while setting the
                // same string again raises nothing.
                if (!string.Equals(this.name, value, StringComparison.Ordinal))
                {
                    object oldValue = this.Name;
                    this.name = value;
                    object newValue = this.Name;

                    this.OnPropertyChanged(nameof(this.Name), oldValue, newValue);
                }
            }
        }

        #endregion
    }
}
