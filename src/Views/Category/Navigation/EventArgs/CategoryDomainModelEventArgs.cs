/*
 * Carries one CategoryDomainModel from the navigation view to its controller for add and remove
 * requests.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using System;

namespace BeltaFen.Desktop.Views.Category.Navigation.EventArgs
{
    class CategoryDomainModelEventArgs :TypedEventArgs<CategoryDomainModel>
    {
        #region Constructor
        internal CategoryDomainModelEventArgs(CategoryDomainModel model)
            : base(model)
        {
        }
        #endregion
    }
}
