/*
 * Runs the dialog for adding one category. The controller creates the model once and hands it to
 * the view it builds in OnViewSetup. When the view reports a button press, the category is added
 * to the application-wide collection only if the result is OK and the model is valid. Closed is
 * raised for every submission, whatever the result.
 */
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;

using System;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Category.Add
{
    internal class CategoryAddController : ControllerBase
    {
        #region Properties
        /// <summary>
        /// Created once in the constructor, so every view made by OnViewSetup edits this same
        /// instance.
        /// </summary>
        private CategoryAddModel Model { get; set; }
        #endregion

        #region Constructor
        public CategoryAddController ()
        {
            Model = new CategoryAddModel ();
        }
        #endregion

        #region Events
        internal event EventHandler <DialogResultEventArgs> Closed;
        #endregion

        #region Methods
        internal override ViewBase OnViewSetup ()
        {
            CategoryAddView view = new CategoryAddView (Model, ViewAreaTypes.Left);

            view.DialogSubmitted += View_DialogSubmitted;

            return view;
        }
        #endregion

        #region Helpers
        private void View_DialogSubmitted (object sender, DialogResultEventArgs e)
        {
            // Both checks must pass. Cancel, or OK with an invalid model (for example an empty or
            // duplicate name), adds nothing but still falls through to Closed.
            if (e.Data == DialogResult.OK && Model.IsValid) {

                // Add the model to the global model
                ApplicationContext.Instance.Model.Categories.Add (new CategoryDomainModel (Model.Name));
            }

            // The view's own event args are passed on unchanged, so listeners read OK or Cancel
            // from e.Data.
            Closed?.Invoke (this, e);
        }
        #endregion
    }
}
