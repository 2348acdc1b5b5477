/*
 * Holds one entry of the navigation list: a category name that notifies on change, compared
 * ordinally.
 */
using System;

using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Category.Navigation
{
    internal class CategoryNavigationItemModel : ModelBase
    {
        #region Properties
        public String Name
        {
            get => name;
            set
            {
                if (String.Equals (name, value, StringComparison.Ordinal))
                    return;

                var old = Name;
                name = value;

                OnPropertyChanged (nameof (Name), old, Name);
            }
        }
        #endregion

        #region Data
        String name;
        #endregion
    }
}
