/*
 * Holds the state of the add-category form. Name is the edited value, and the collection is
 * captured from the application model at construction so the validator can check uniqueness
 * against it. Each setter returns early when the value is unchanged, so OnPropertyChanged fires
 * only on real changes, with the old and new values.
 */
using BeltaFen.Desktop.Models;

using System;

using FluentValidation.Attributes;

namespace BeltaFen.Desktop.Views.Category.Add
{
    [Validator(typeof(CategoryAddModelValidator))]
    internal class CategoryAddModel : ModelBase
    {
        #region Properties
        public String Name
        {
            get => name;
            set
            {
                // The comparison is ordinal and case-sensitive, so changing "work" to "Work"
                // counts as a change and raises a notification.
                if (String.Equals(name, value, StringComparison.Ordinal))
                    return;

                var old = Name;
                name = value;

                OnPropertyChanged(nameof(Name), old, Name);
            }
        }

        internal CategoryDomainModel DomainModel
        {
            get => domainModel;

            set
            {
                // This is an Object.Equals check, so it follows whatever equality
                // CategoryDomainModel defines, not only reference identity.
                if (Object.Equals(domainModel, value))
                    return;

                var old = DomainModel;
                domainModel = value;

                OnPropertyChanged(nameof(DomainModel), old, DomainModel);
            }
        }

        internal CategoryCollectionDomainModel CollectionDomainModel
        {
            get => collectionDomainModel;

            set
            {
                if (Object.Equals(collectionDomainModel, value))
                    return;

                var old = CollectionDomainModel;
                collectionDomainModel = value;

                OnPropertyChanged(nameof(CollectionDomainModel), old, CollectionDomainModel);
            }
        }
        #endregion

        #region Constructor
        public CategoryAddModel ()
        {
            // Runs in the constructor, so the validator's IsUnique check always has a collection,
            // provided the application model was set up before the form.
            CollectionDomainModel = ApplicationContext.Instance.Model.Categories;
        }
        #endregion

        #region Data
        string name;
        CategoryDomainModel domainModel;
        CategoryCollectionDomainModel collectionDomainModel;
        #endregion
    }
}
