/*
 * Holds the navigation list as an observable collection of item models. When the list is empty,
 * ShowInstructions is true.
 */
using BeltaFen.Desktop.Models;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.Category.Navigation
{
    internal class CategoryNavigationModel : ModelBase
    {
        #region Properties
        public ObservableCollection <CategoryNavigationItemModel> Categories
        {
            get => categories;
            set
            {
                if (Object.Equals (categories, value))
                    return;

                var old = Categories;
                var oldShowInstructions = ShowInstructions;
                categories = value;
                var newShowInstructions = ShowInstructions;
                // Raised before the Categories notification, each with its old and new value.
                OnPropertyChanged(nameof(ShowInstructions), oldShowInstructions, newShowInstructions);

                OnPropertyChanged (nameof (Categories), old, Categories);
            }
        }

        public bool ShowInstructions
        {
            // False while the collection is null. True only for an existing, empty one.
            get => Categories != null && Categories.Count == 0;
        }
        #endregion

        #region Constructor
        public CategoryNavigationModel (IEnumerable <CategoryNavigationItemModel> items)
        {
            // The ObservableCollection constructor copies the items, which also runs any deferred
            // query passed in.
            Categories = new ObservableCollection <CategoryNavigationItemModel> (items);
        }
        #endregion

        #region Helpers
        static internal CategoryNavigationModel FromDomainModel ()
        {
            var collectionModel = ApplicationContext.Instance.Model.Categories;
            // Orders by Name with the default string comparer and keeps only the name. For
            // example, global categories "b", "A" become items A, b.
            var items = collectionModel.Items.OrderBy(x => x.Name)
                .Select (x => new CategoryNavigationItemModel () { Name = x.Name });

            return new CategoryNavigationModel (items);
        }
        #endregion

        #region Data
        ObservableCollection <CategoryNavigationItemModel> categories;
        #endregion
    }
}
