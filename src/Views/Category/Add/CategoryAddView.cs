/*
 * Shows the add-category form. Its text box is bound to the model's Name. Both buttons share one
 * click handler, which raises DialogSubmitted with the DialogResult set on the pressed button in
 * the designer (OK for create, Cancel for cancel).
 */
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Views.EventArgs;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Category.Add
{
    internal partial class CategoryAddView : ViewBase
    {
        #region Properties
        /// <summary>
        /// The cast yields null if the base view holds a model of another type.
        /// </summary>
        internal new CategoryAddModel Model => base.Model as CategoryAddModel;
        #endregion

        #region Constructor
        public CategoryAddView (CategoryAddModel model, ViewAreaTypes areaType)
            : base (model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent ();
        }
        #endregion

        #region Events
        internal event EventHandler <DialogResultEventArgs> DialogSubmitted;
        #endregion

        #region Methods
        internal override void Bind ()
        {
            base.Bind ();

            // Replaces the designer's type-only DataSource with the live model, so edits in the
            // text box reach Name.
            categoryAddModelBindingSource.DataSource = Model;
        }
        #endregion

        #region Helpers

        private void dialogResultButton_Click (object sender, System.EventArgs e)
        {
            IButtonControl btn = sender as IButtonControl;
            // Senders that are not buttons are ignored, so no event is raised for them.
            if (btn == null)
                return;

            DialogSubmitted?.Invoke (this, new DialogResultEventArgs (btn.DialogResult));
        }
        #endregion
    }
}
