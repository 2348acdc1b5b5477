/*
 * Shows a form for adding a preset and adds the new preset to the collection passed to the
 * constructor. The view and the controller share one ListAddPresetModel, so the name typed in the
 * form is the Name read here on submit. An OK with a valid model creates a PresetDomainModel with
 * that name and adds it to the collection before the event is passed on. Cancel is passed on
 * unchanged, with nothing added.
 */
using System.Windows.Forms;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;


namespace BeltaFen.Desktop.Views.List.AddPreset
{
    internal class ListAddPresetController : ControllerBase
    {
        /// <summary>
        /// Shared with the view built in OnViewSetup, so bound edits in the form land here; it also
        /// carries the target collection for the uniqueness check.
        /// </summary>
        private ListAddPresetModel Model;


        internal event System.EventHandler<DialogResultEventArgs> DialogSubmitted;


        public ListAddPresetController(PresetCollectionDomainModel collection)
        {
            this.Model = new ListAddPresetModel()
            {
                CollectionDomainModel = collection
            };
        }


        #region Methods

        internal override ViewBase OnViewSetup()
        {
            // Passing this.Model, not a copy, is what lets View_DialogSubmitted read the name the
            // user typed.
            ListAddPresetView view = new ListAddPresetView(this.Model, ViewAreaTypes.Left);
            view.DialogSubmitted += View_DialogSubmitted;

            return view;
        }

        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            // Any result other than OK skips the add and goes straight to forwarding the event.
            if (e.Data == DialogResult.OK)
            {
                // An invalid name returns without raising DialogSubmitted, so the form stays open
                // for a fix.
                if (!this.Model.IsValid)
                {
                    return;
                }

                Models.PresetDomainModel preset = new Models.PresetDomainModel()
                {
                    Name = this.Model.Name
                };
                // The preset is added only after validation passed, so the collection never
                // receives an empty name or one its IsUnique check rejects.
                this.Model.CollectionDomainModel.Add(preset);
            }

            // The view's own args are forwarded, so listeners see OK or Cancel exactly as pressed.
            this.DialogSubmitted?.Invoke(this, e);
        }

        #endregion
    }
}
