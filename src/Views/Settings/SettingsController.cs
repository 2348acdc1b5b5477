/*
 * Creates the settings view and handles its events by writing each change into the settings domain
 * model, saving the application model, and then telling other screens. The settings model is
 * loaded once in the constructor and passed to every view that OnViewSetup creates. Size and
 * position handlers update the secondary screen frame values, and the hotkey handler replaces a
 * binding's shortcut. Font and color handlers end by raising the secondary screen reset event, and
 * the footer handler calls the main view directly. Every handler saves before it notifies, so
 * listeners see state that is already saved.
 */
using System;
using System.Linq;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Settings.EventArgs;

namespace BeltaFen.Desktop.Views.Settings
{
    internal class SettingsController : ControllerBase
    {
        private SettingsModel Model;

        public SettingsController()
        {
            Model = SettingsModel.FromDomainModel();
        }

        /// <summary>
        /// Each call builds a new view over the same model and subscribes all nine handlers to that
        /// view.
        /// </summary>
        internal override ViewBase OnViewSetup()
        {
            var view = new SettingsView(Model, ViewAreaTypes.Left);
            view.ForegroundColorChange += View_ForegroundColorChange;
            view.FrameColorChange += View_FrameColorChange;
            view.BackgroundColorChange += View_BackgroundColorChange;
            view.FontWeightChange += View_FontWeightChange;
            view.FontNameChange += View_FontNameChange;
            view.HotkeyChange += View_HotkeyChange;
            view.ShowFooterCheckboxChanged += View_ShowFooterCheckboxChanged;
            view.ControlSizeChanged += View_ControlSizeChanged;
            view.ControlPositionChanged += View_ControlPositionChanged;
            return view;
        }

        #region Event Handling

        /// <summary>
        /// Only coordinates that differ are written, but the model is saved on every event, even
        /// when neither value changed.
        /// </summary>
        private void View_ControlPositionChanged(object sender, Desktop.EventArgs.MoveControlEventArgs e)
        {
            if (Model.DomainModel.SessionSettings.SecondaryScreenFrameLocationX != e.LocationX)
            {
                Model.DomainModel.SessionSettings.SecondaryScreenFrameLocationX = e.LocationX;
            }
            if (Model.DomainModel.SessionSettings.SecondaryScreenFrameLocationY != e.LocationY)
            {
                Model.DomainModel.SessionSettings.SecondaryScreenFrameLocationY = e.LocationY;
            }
            ApplicationContext.Instance.Model.Save();
        }

        private void View_ControlSizeChanged(object sender, Desktop.EventArgs.ResizeControlEventArgs e)
        {
            if (Model.DomainModel.SessionSettings.SecondaryScreenFrameWidth != e.Width)
            {
                Model.DomainModel.SessionSettings.SecondaryScreenFrameWidth = e.Width;
            }
            if (Model.DomainModel.SessionSettings.SecondaryScreenFrameHeight != e.Height)
            {
                Model.DomainModel.SessionSettings.SecondaryScreenFrameHeight = e.Height;
            }
            ApplicationContext.Instance.Model.Save();
        }

        /// <summary>
        /// Bindings are looked up by name in the application model, and an unknown name returns
        /// before anything is saved. The shortcut object is replaced, not edited. A missing
        /// shortcut or an empty modifier list is stored as null modifiers: modifiers [] become
        /// null, while [Control] is kept as given.
        /// </summary>
        private void View_HotkeyChange(object sender, KeyBindingDomainLikeModelEventArgs e)
        {
            var keyBindingDomain = ApplicationContext.Instance.Model.KeyBindings.FirstOrDefault(x => x.Name == e.Data.Name);
            if (keyBindingDomain == null)
            {
                return;
            }
            keyBindingDomain.KeyboardShortcut = new Models.KeyboardShortcut()
            {
                KeyCode = e.Data.KeyboardShortcut?.KeyCode,
                RawModifierKeys = e.Data.KeyboardShortcut?.RawModifierKeys.Count > 0 ? e.Data.KeyboardShortcut?.RawModifierKeys : null ,
            };
            ApplicationContext.Instance.Model.Save();
        }

        /// <summary>
        /// The footer flag goes into both the domain model and the settings model's
        /// ApplicationSettings, and the main view is told only after the save.
        /// </summary>
        private void View_ShowFooterCheckboxChanged(object sender, Desktop.EventArgs.CheckboxCheckedChangedEventArgs e)
        {
            Model.DomainModel.ApplicationSettings.ShowFooter = e.CheckedState;
            Model.ApplicationSettings.ShowFooter = e.CheckedState;
            ApplicationContext.Instance.Model.Save();
            ApplicationContext.Instance.MainController.View.ApplicationSettings_ShowFooterChanged(e.CheckedState);
        }
        private void View_FontNameChange(object sender, ObjectIdentifierEventArgs e)
        {
            Model.DomainModel.ApplicationSettings.FontName = e.Data;
            ApplicationContext.Instance.Model.Save();
            TriggerSecondaryScreenResetEvent();
        }

        private void View_FontWeightChange(object sender, ObjectNumberEventArgs e)
        {
            Model.DomainModel.ApplicationSettings.FontWeight = e.Data;
            ApplicationContext.Instance.Model.Save();
            TriggerSecondaryScreenResetEvent();
        }

        private void View_BackgroundColorChange(object sender, ColorDialogEventArgs e)
        {
            Model.DomainModel.ApplicationSettings.BackgroundColor = e.Data;
            ApplicationContext.Instance.Model.Save();
            TriggerSecondaryScreenResetEvent();
        }

        private void View_ForegroundColorChange(object sender, ColorDialogEventArgs e)
        {
            Model.DomainModel.ApplicationSettings.ForegroundColor = e.Data;
            ApplicationContext.Instance.Model.Save();
            TriggerSecondaryScreenResetEvent();
        }

        /// <summary>
        /// Unlike the other appearance handlers, this one writes through
        /// ApplicationContext.Instance.Model.Settings rather than Model.DomainModel, then saves and
        /// triggers the reset the same way.
        /// </summary>
        private void View_FrameColorChange(object sender, ColorDialogEventArgs e)
        {
            ApplicationContext.Instance.Model.Settings.ApplicationSettings.FrameColor = e.Data;
            ApplicationContext.Instance.Model.Save();
            TriggerSecondaryScreenResetEvent();
        }

        /// <summary>
        /// Raises the shared secondary screen reset event through a static helper, with this
        /// controller as sender and empty arguments.
        /// </summary>
        private void TriggerSecondaryScreenResetEvent()
        {
            SecondaryScreenResetEventArgs.TriggerSecondaryScreenResetEvent(this, System.EventArgs.Empty);
        }

        #endregion

    }
}
