/*
 * Builds the captioner edit view and acts on what the user submits from it. The constructor loads
 * the edit model by id, OnViewSetup creates the view and subscribes to its DialogSubmitted event,
 * and the handler writes changes into the domain model and the session copies under
 * ApplicationContext.Instance, then saves both. An OK result applies the edits, an Ignore result
 * deletes the captioner after confirmation, and any other result just closes. Closed is raised
 * last and only on paths that finish: invalid input, a missing captioner, a refused delete or an
 * attempt to delete the default captioner all return before it.
 */
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

#nullable enable

namespace BeltaFen.Desktop.Views.Setup.EditCaptioner
{
    /// <summary>
    /// This controller is used to orchestrate all aspects of the setup form processing, including
    /// setting up any initial views, configuring all inter-view processing, performing the 
    /// processing required to marshal business objects between the models and the domain model. It
    /// also provides a simple interface to allow forms to be raised from other containing
    /// components (such as other forms, or the application host form(s)).
    /// </summary>
    internal class EditCaptionerController : ControllerBase
    {
        #region Fields
        private readonly EditCaptionerModel Model;
        /// <summary>
        /// Message and caption texts are read from the EditCaptionerView resources, so the dialogs
        /// use that view's resource set.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(EditCaptionerView));
        #endregion

        #region Events
        /// <summary>
        /// Raised with the view's own event args once a submission has been handled, so subscribers
        /// can read e.Data to tell a save, a delete or another result apart.
        /// </summary>
        internal event EventHandler<DialogResultEventArgs>? Closed;
        #endregion

        #region Construction and activation
        public EditCaptionerController(int id)
        {
            Model = EditCaptionerModel.FromDomainModel(id);
        }
        #endregion

        #region Internal implementation
        internal override ViewBase OnViewSetup()
        {
            EditCaptionerView view = new EditCaptionerView(Model, ViewAreaTypes.Left);
            view.DialogSubmitted += View_DialogSubmitted;

            return view;
        }
        #endregion

        #region Event handlers
        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            if (e.Data == DialogResult.OK)
            {
                // An invalid model returns without saving and without raising Closed.
                if (!Model.IsValid)
                {
                    return;
                }

                // SingleOrDefault throws if two entries share the Id and yields null when none
                // does, which ends the handler without raising Closed.
                CaptionerDomainModel? captioner = Model.CollectionDomainModel.Items.SingleOrDefault(x => x.Id == Model.Id);
                if (captioner == null)
                {
                    return;
                }

                // This must run before the captioner is renamed, because keyboards are matched on
                // the old name; for example, renaming "A" to "B" moves every keyboard tied to "A"
                // over to "B".
                foreach (KeyboardDevice device in ApplicationContext.Instance.Model.Keyboards.Items.Where(x => x.KeyboardCaptionerName == captioner.Name))
                {
                    device.KeyboardCaptionerName = Model.Name;
                }
                captioner.Name = Model.Name;
                captioner.ListName = Model.ListName;
                captioner.OnlineStatus = Model.Status;
                captioner.IsDefault = Model.IsDefault;

                // The session holds its own captioner objects, matched by Id, so each changed
                // field is copied there too; a captioner that is absent from the session is
                // skipped.
                var sessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.SingleOrDefault(x => x.Id == captioner.Id);
                if (sessionCaptioner != null)
                {
                    sessionCaptioner.Name = Model.Name;
                    sessionCaptioner.ListName = Model.ListName;
                    sessionCaptioner.OnlineStatus = Model.Status;
                    sessionCaptioner.IsDefault = Model.IsDefault;

                    // By now captioner.Name holds the new name, so this matches the keyboards just
                    // relinked and detaches them; an offline captioner ends with no keyboards, and
                    // the domain and session objects share one new empty list.
                    if (captioner.OnlineStatus == OnlineStatusType.Offline)
                    {
                        foreach (KeyboardDevice device in ApplicationContext.Instance.Model.Keyboards.Items.Where(x => x.KeyboardCaptionerName == captioner.Name))
                        {
                            device.KeyboardCaptionerName = null;
                        }

                        captioner.KeyboardCollection = new System.Collections.Generic.List<KeyboardDevice>();
                        sessionCaptioner.KeyboardCollection = captioner.KeyboardCollection;

                        // Listeners are notified only when the captioner is in the session and has
                        // been set offline.
                        CaptionerChangeDetectedEventArgs.TriggerScreenStatusChangeDetectedEvent(captioner, System.EventArgs.Empty);
                    }

                }

                // Marking this captioner as default clears IsDefault on every other captioner in
                // the collection and mirrors that into their session entries, which leaves one
                // default in the collection.
                if (Model.IsDefault)
                {
                    foreach (CaptionerDomainModel otherCaptioner in Model.CollectionDomainModel.Items.Where(x => x.Id != Model.Id))
                    {
                        otherCaptioner.IsDefault = false;
                        var sessionOtherCaptioner = ApplicationContext.Instance.Session.Captioners.Items.SingleOrDefault(x => x.Id == otherCaptioner.Id);
                        if (sessionOtherCaptioner != null)
                            sessionOtherCaptioner.IsDefault = otherCaptioner.IsDefault;
                    }
                }

                // Both stores are saved only after all the changes above, including the default
                // reset.
                ApplicationContext.Instance.Model.Save();
                ApplicationContext.Instance.Session.Save();
            }
            else if (e.Data == DialogResult.Ignore)
            {
                CaptionerDomainModel? captioner = Model.CollectionDomainModel.Items.SingleOrDefault(x => x.Id == Model.Id);

                if (captioner == null)
                {
                    return;
                }

                // The default captioner cannot be deleted; the user is told so, and the handler
                // returns without raising Closed.
                if (captioner.IsDefault)
                {
                    MessageBoxManager.Register();
                    MessageBox.Show(rm.GetString("DefaultCaptionerMessage")!,
                       rm.GetString("Info")!,
                       MessageBoxButtons.OK);
                    MessageBoxManager.Unregister();
                    return;
                }
                else
                {
                    MessageBoxManager.Register();
                    // The prompt appends the captioner's name and a question mark to the resource
                    // text.
                    DialogResult res = MessageBox.Show(rm.GetString("DeleteCaptionerMessage")! + Model.Name + "?",
                           rm.GetString("Warning")!,
                           MessageBoxButtons.YesNo);
                    MessageBoxManager.Unregister();

                    if (res == DialogResult.Yes)
                    {
                        // ToList fixes the set of matching keyboards before any name is cleared,
                        // so the filter isn't re-evaluated during the loop.
                        foreach (KeyboardDevice keyboard in ApplicationContext.Instance.Model.Keyboards.Items.Where(x => x.KeyboardCaptionerName == captioner.Name).ToList())
                        {
                            keyboard.KeyboardCaptionerName = null;
                        }

                        Model.CollectionDomainModel.Items.Remove(captioner);
                        // The session entry is removed by name, while the domain collections
                        // remove the object itself.
                        ApplicationContext.Instance.Session.Captioners.Remove(captioner.Name);
                        ApplicationContext.Instance.Model.Save();
                        ApplicationContext.Instance.Session.Save();

                        ApplicationContext.Instance.Model.Captioners.Items.Remove(captioner);

                        // Listeners receive the removed captioner after both saves.
                        CaptionerChangeDetectedEventArgs.TriggerScreenStatusChangeDetectedEvent(captioner, System.EventArgs.Empty);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            Closed?.Invoke(this, e);
        }
        #endregion
    }
}
