/*
 * Drives the add-speaker dialog. OnViewSetup builds a fresh model over the session's speaker
 * collection and listens to the view's DialogSubmitted. An OK result that passes validation adds a
 * speaker with the next Id and the lowest free ordinal from 1 to 9, then saves the session. An OK
 * result that fails validation with nine active ordinals shows a warning and goes back. Every path
 * that does not return early either raises Closed or, with no subscriber, activates speaker
 * navigation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Speaker.Details;
using BeltaFen.Desktop.Views.Speaker.Navigation;

namespace BeltaFen.Desktop.Views.Speaker.Add
{
    internal class SpeakerAddController : ControllerBase
    {
        private SpeakerAddModel Model;
        /// <summary>
        /// These are the nine ordinal slots. CalculateActiveSpeakerId copies them to a new list on
        /// each call, so this array keeps all nine values.
        /// </summary>
        private readonly int[] _possibleIds = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        /// <summary>
        /// The warning strings are read from SpeakerDetailsView's resources, not from
        /// SpeakerAddView's.
        /// </summary>
        private readonly ComponentResourceManager rm = new ComponentResourceManager(typeof(SpeakerDetailsView));
        private IContainer components = null;

        internal event EventHandler<DialogResultEventArgs> Closed;
        internal event EventHandler<ControllerActionEventArgs> GoBackActivated;

        internal override ViewBase OnViewSetup()
        {
            // A new model is built each time the view is set up, so no name or color carries over
            // from an earlier dialog.
            Model = SpeakerAddModel.FromDomainModel();

            SpeakerAddView view = new SpeakerAddView(Model, ViewAreaTypes.Left);
            view.DialogSubmitted += View_DialogSubmitted;

            return view;
        }

        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            if(e.Data == DialogResult.OK)
            {
                if (!Model.IsValid)
                {
                    // Only speakers with an Ordinal count as active. With fewer than nine, an
                    // invalid model simply returns and the dialog stays open.
                    if (Model.CollectionDomainModel.Items.Where(x => x.Ordinal != null).ToList().Count >= 9)
                    {
                        MessageBoxManager.Register();
                        // The three localized lines are joined with CRLF into one message under
                        // the localized warning caption.
                        MessageBox.Show(rm.GetString("AddSpeakerMessage1") + "\r\n" + rm.GetString("AddSpeakerMessage2") + "\r\n" + rm.GetString("AddSpeakerMessage3"), rm.GetString("Warning"), MessageBoxButtons.OK);
                        // Without a GoBackActivated subscriber the controller goes back to speaker
                        // navigation itself, as it does for Closed.
                        if (GoBackActivated == null)
                        {
                            ApplicationContext.Instance.MainController.Navigator.ActivateController<SpeakerNavigationController>();
                        }
                        GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
                        MessageBoxManager.Unregister();
                    }

                    return;
                }

                // An empty collection yields Id 1. Otherwise the Id is the maximum over all items,
                // active or not, plus one: Ids 1 and 4 give 5.
                int newId = 1;

                if(Model.CollectionDomainModel.Items.Any())
                {
                    newId = Model.CollectionDomainModel.Items.Max(x => x.Id) + 1;
                }

                int speakerOrdinalId = CalculateActiveSpeakerId();

                Model.CollectionDomainModel.Add(new Models.SpeakerDomainModel
                {
                    Id = newId,
                    Name = Model.Name,
                    Color = Model.Color,
                    Ordinal = speakerOrdinalId
                });
                // Save runs after Add so the new speaker is part of the saved session.
                ApplicationContext.Instance.Session.Save();
            }

            // Cancel also reaches this point, skipping the add.
            if (Closed == null)
            {
                ApplicationContext.Instance.MainController.Navigator.ActivateController<SpeakerNavigationController>();
                return;
            }

            Closed?.Invoke(this, e);
        }

        /// <summary>
        /// Removes every ordinal held by an active speaker and returns the smallest one left: taken
        /// ordinals 1, 2 and 4 give 3. If all nine are taken the list is empty and indexing it
        /// throws, so callers need a free slot.
        /// </summary>
        private int CalculateActiveSpeakerId()
        {
            var possibleIds = _possibleIds.ToList();
            possibleIds.RemoveAll(x => Model.CollectionDomainModel.Items.Where(i => i.Ordinal != null).Select(i => i.Ordinal).Contains(x));

            return possibleIds[0];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
