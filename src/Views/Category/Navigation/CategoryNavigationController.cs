/*
 * Wires the category list view to the application-wide category collection. OnViewSetup rebuilds
 * the view model from the current global categories on each call, then subscribes to the view's
 * four events. Add and remove requests from an import are applied directly to the global
 * collection. Selection and create requests are passed on to this controller's own listeners.
 */
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Views.Category.Navigation.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;

using System;

namespace BeltaFen.Desktop.Views.Category.Navigation
{
    internal class CategoryNavigationController : ControllerBase
    {
        #region Properties
        /// <summary>
        /// Replaced on every OnViewSetup call, so it reflects the global categories as they were
        /// when the view was built.
        /// </summary>
        private CategoryNavigationModel Model { get; set; }
        #endregion

        #region Events
        internal event EventHandler <ControllerActionEventArgs> CreateCategoryActivated;
        internal event EventHandler <ObjectIdentifierEventArgs> ShowCategoryActivated;
        #endregion

        #region Methods
        internal override ViewBase OnViewSetup ()
        {
            // Create model from domain model
            Model = CategoryNavigationModel.FromDomainModel ();

            CategoryNavigationView view = new CategoryNavigationView (Model, ViewAreaTypes.Left);

            // Each call subscribes a new view, so handlers attach only to the view returned here.
            view.CreateCategoryActivated += View_CreateCategoryActivated;
            view.ShowCategoryActivated += View_ShowCategoryActivated;
            view.CategoryModelRemove += View_CategoryModelRemove;
            view.CategoryModelAdd += View_CategoryModelAdd;

            return view;
        }

        private void View_CategoryModelAdd (object sender, CategoryDomainModelEventArgs e)
        {
            // Copies only Name, Overrides and Reminders from the imported object into a new domain
            // model. The name goes into both the constructor and the initializer.
            ApplicationContext.Instance.Model.Categories.Add(new Models.CategoryDomainModel(e.Data.Name) {
                Name = e.Data.Name,
                Overrides = e.Data.Overrides,
                Reminders = e.Data.Reminders
            });
        }

        private void View_CategoryModelRemove(object sender, CategoryDomainModelEventArgs e)
        {
            // Removes from Items by the instance the view found, not by name, and bypasses the
            // collection's Add path that the add handler uses.
            ApplicationContext.Instance.Model.Categories.Items.Remove(e.Data);
        }
        #endregion
        #region Helpers
        void View_ShowCategoryActivated (object sender, ObjectIdentifierEventArgs e)
        {
            // Set before re-raising, so listeners of ShowCategoryActivated already see the newly
            // chosen name as active.
            ApplicationContext.Instance.Model.Categories.ActiveCategoryName = e.Data;
            ShowCategoryActivated?.Invoke (this, e);
        }

        void View_CreateCategoryActivated (object sender, ControllerActionEventArgs e)
        {
            CreateCategoryActivated?.Invoke (this, e);
        }
        #endregion
    }
}
