/*
 * Drives the list-editing screen: it builds the view on a ListModel, subscribes to its events, and
 * applies each user action to the view model, the domain model behind it, or both. Navigation and
 * preset creation are not done here; they are forwarded through GoBackActivated and
 * AddPresetActivated for an owner to act on. Deletions first ask for confirmation in a message
 * box. Edits to the selected abbreviation reach the domain model through a PropertyChanged
 * subscription that moves with whichever abbreviation is active.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.List.Main.EventArgs;
using BeltaFen.Desktop.Views.List.Main.Validators;
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using EventArgs = System.EventArgs;

namespace BeltaFen.Desktop.Views.List.Main
{
    internal class ListController
        : ControllerBase
    {
        private ListModel Model;

        internal event EventHandler<ControllerActionEventArgs> GoBackActivated;

        internal event EventHandler<ControllerActionEventArgs> CreateListActivated;

        internal event EventHandler<PresetCollectionEventArgs> AddPresetActivated;

        /// <summary>
        /// All localized strings are read from ListCollectionView's resources, so every message key
        /// used below must exist there.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager rm = new ComponentResourceManager(typeof(ListCollectionView));

        public ListController()
            : base()
        {
            // The model is built once in the constructor, so each later view setup reuses the same
            // model.
            Model = ListModel.FromDomainModel();
        }

        internal override ViewBase OnViewSetup()
        {
            // The application model is saved every time the view is set up, before the new view is
            // created.
            ApplicationContext.Instance.Model.Save();
            var view = new ListCollectionView(Model, ViewAreaTypes.Left);
            view.GoBackActivated += View_GoBackButtonActivated;
            view.AddPresetActivated += View_AddPresetActivated;
            view.ActiveAbbreviationChanged += View_ActiveAbbreviationChanged;
            view.AddAbbreviationActivated += View_AddAbbreviationActivated;
            view.ChangePresetActivated += View_ChangePresetActivated;
            view.RemoveAbbreviationActivated += View_RemoveAbbreviationActivated;
            view.DeleteListActivated += View_DeleteListActivated;
            view.DeletePresetActivated += View_DeletePresetActivated;
            view.PresetModelRemove += View_PresetModelRemove;
            view.PresetModelAdd += View_PresetModelAdd;

            return view;
        }

        private void View_PresetModelAdd(object sender, PresetDomainModelEventArgs e)
        {
            // The preset is added and made active in the domain model only; the view model's
            // Presets collection is not changed here.
            Model.ListDomainModel.ActiveSubList.Presets.Add(e.Data);
            Model.ListDomainModel.ActiveSubList.ActivePresetName = e.Data.Name;
        }

        private void View_PresetModelRemove(object sender, PresetDomainModelEventArgs e)
        {
            Model.ListDomainModel.ActiveSubList.Presets.Items.Remove(e.Data);
        }

        private void View_DeletePresetActivated(object sender, ObjectIdentifierEventArgs e)
        {
            MessageBoxManager.Register();
            var dialogResult = MessageBox.Show(rm.GetString("ConfirmDeletePresetMessage"), rm.GetString("ConfirmDelete"), MessageBoxButtons.YesNo);
            MessageBoxManager.Unregister();
            if (dialogResult == DialogResult.Yes)
            {
                // The first preset in the view list counts as the default and cannot be deleted;
                // the check reads Presets[0], so at least one preset must exist.
                if (e.Data == Model.ActiveSubList.Presets[0].Name)
                {
                    MessageBoxManager.Register();
                    MessageBox.Show(rm.GetString("DefaultPresetMessage"), rm.GetString("Warning"));
                    MessageBoxManager.Unregister();
                    return;
                }

                var domainPreset = Model.ListDomainModel.ActiveSubList.Presets.Items.FirstOrDefault(x => x.Name == e.Data);
                // If no domain preset has the given name, preset is null as well, and both Remove
                // calls then remove nothing.
                var preset = Model.ActiveSubList.Presets.FirstOrDefault(x => domainPreset != null? x.Name == domainPreset.Name : false);
                Model.ListDomainModel.ActiveSubList.Presets.Items.Remove(domainPreset);
                Model.ActiveSubList.Presets.Remove(preset);
                // After a deletion the first preset becomes active in both models, so deleting the
                // active preset falls back to the default one.
                Model.ListDomainModel.ActiveSubList.ActivePresetName = Model.ActiveSubList.Presets[0].Name;
                Model.ActiveSubList.ActivePreset = Model.ActiveSubList.Presets[0];
            }
        }

        private void View_DeleteListActivated(object sender, ObjectIdentifierEventArgs e)
        {
            MessageBoxManager.Register();
            var dialogResult = MessageBox.Show(rm.GetString("ConfirmDeleteMessage"), rm.GetString("ConfirmDelete"), MessageBoxButtons.YesNo);
            MessageBoxManager.Unregister();
            if (dialogResult == DialogResult.Yes)
            {
                // The list is removed by its identifier, and then GoBackActivated is raised,
                // because this screen's list no longer exists.
                ApplicationContext.Instance.Model.Lists.Remove(e.Data);
                GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
            }
        }

        private void View_RemoveAbbreviationActivated(object sender, AbbreviationModelEventArgs e)
        {
            // Only the domain collection is changed; this handler does not touch
            // ActivePreset.Abbreviations.
            Model.ActiveSubList.ActivePreset.CollectionDomainModel.Items.Remove(e.Data.DomainModel);
        }

        private void View_ChangePresetActivated(object sender, PresetModelEventArgs e)
        {
            Model.ListDomainModel.ActiveSubList.ActivePresetName = e.Data.Name;
            Model.ActiveSubList.ActivePreset = e.Data;
            // The choice is saved at once, so the active preset persists without waiting for the
            // next view setup.
            ApplicationContext.Instance.Model.Save();
        }

        private void View_AddAbbreviationActivated(object sender, AbbreviationModelEventArgs e)
        {
            // The entered text is copied onto the domain object before it is added, and the
            // category is derived from the abbreviation text.
            e.Data.DomainModel.Abbreviation = e.Data.Abbreviation;
            e.Data.DomainModel.FullText = e.Data.FullText;
            e.Data.OverideCategory = AbbreviationModel.OverideFromCategory(e.Data.Abbreviation);

            // The entry is added to both the domain collection and the view collection, then
            // selected as the active abbreviation.
            Model.ActiveSubList.ActivePreset.CollectionDomainModel.Add(e.Data.DomainModel);
            Model.ActiveSubList.ActivePreset.Abbreviations.Add(e.Data);
            Model.ActiveSubList.ActivePreset.ActiveAbbreviation = e.Data;
        }

        private void View_ActiveAbbreviationChanged(object sender, AbbreviationModelEventArgs e)
        {
            // Unsubscribing from the old abbreviation before subscribing to the new one keeps
            // exactly one handler attached. Without it, the handler would be attached twice, and
            // edits to an abbreviation no longer selected would still be copied.
            if (Model.ActiveSubList.ActivePreset.ActiveAbbreviation != null)
            {
                Model.ActiveSubList.ActivePreset.ActiveAbbreviation.PropertyChanged -= ActiveAbbreviation_PropertyChanged;
            }
            Model.ActiveSubList.ActivePreset.ActiveAbbreviation = e.Data;
            if (Model.ActiveSubList.ActivePreset.ActiveAbbreviation != null)
            {
                Model.ActiveSubList.ActivePreset.ActiveAbbreviation.PropertyChanged += ActiveAbbreviation_PropertyChanged;
            }
        }

        private void ActiveAbbreviation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ExtendedPropertyChangedEventArgs carries the new value, so other change
            // notifications are ignored.
            if (!(e is Desktop.EventArgs.ExtendedPropertyChangedEventArgs args))
            {
                return;
            }

            var model = Model.ActiveSubList.ActivePreset.ActiveAbbreviation;
            // Invalid edits are not copied, so the domain model keeps its last valid values.
            if (model.IsValid == false)
                return;

            var domainModel = model.DomainModel;
            if (domainModel is null)
            {
                return;
            }

            // The property being changed takes its value from ValueAfterChange and the other takes
            // the model's current value. For example, if Abbreviation changes from "a" to "ab",
            // "ab" is written and FullText is copied as the model holds it.
            domainModel.Abbreviation = args.PropertyName == nameof(model.Abbreviation) ? args.ValueAfterChange.ToString() : model.Abbreviation;
            domainModel.FullText = args.PropertyName == nameof(model.FullText) ? args.ValueAfterChange.ToString() : model.FullText;
        }

        private void View_AddPresetActivated(object sender, ControllerActionEventArgs e)
        {
            // The receiver gets the active sub-list's domain preset collection, so it can add a
            // preset directly to it.
            AddPresetActivated?.Invoke(this, new PresetCollectionEventArgs(Model.ListDomainModel.ActiveSubList.Presets));
        }

        private void View_GoBackButtonActivated(object sender, ControllerActionEventArgs e)
        {
            GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
        }
    }
}
