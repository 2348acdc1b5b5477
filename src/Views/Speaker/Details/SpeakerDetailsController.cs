using System;
using System.ComponentModel;
using System.Windows.Forms;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Speaker.Navigation;

namespace BeltaFen.Desktop.Views.Speaker.Details
{
    internal class SpeakerDetailsController : ControllerBase
    {
        private readonly SpeakerDetailsModel Model;
        private readonly ComponentResourceManager rm = new ComponentResourceManager(typeof(SpeakerDetailsView));

        internal event EventHandler<DialogResultEventArgs> Closed;

        /// <summary>
        /// The speaker is found by its name, the identifier the navigation buttons carry.
        /// </summary>
        public SpeakerDetailsController(string name)
        {
            Model = SpeakerDetailsModel.FromDomainModel(name);
        }

        internal override ViewBase OnViewSetup()
        {
            SpeakerDetailsView view = new SpeakerDetailsView(Model, ViewAreaTypes.Left);
            view.DialogSubmitted += View_DialogSubmitted;

            return view;
        }

        /// <summary>
        /// OK saves the name and colour, Ignore (the delete button) marks the speaker deleted
        /// after a confirmation. Every early return leaves the view open.
        /// </summary>
        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            if (e.Data == DialogResult.OK)
            {
                if (!Model.IsValid)
                {
                    return;
                }

                // A copy with the old name lets the caption areas replace it in the speaker's
                // lines.
                var oldSpeaker = new SpeakerDomainModel { Id = Model.DomainModel.Id, Name = Model.DomainModel.Name };

                Model.DomainModel.Name = Model.Name;
                Model.DomainModel.Color = Model.Color;
                ApplicationContext.Instance.Session.Save();

                ApplicationContext.Instance.Session.OnSpeakerChanged();
                CaptionerChangeDetectedEventArgs.TriggerScreenSpeakerChangeDetectedEvent(oldSpeaker, System.EventArgs.Empty);
            }
            else if (e.Data == DialogResult.Ignore)
            {
                MessageBoxManager.Register();
                DialogResult res = MessageBox.Show(rm.GetString("DeleteSpeakerMessage") + Model.DomainModel.Name + "?",
                    rm.GetString("Warning"),
                    MessageBoxButtons.YesNo);
                MessageBoxManager.Unregister();

                if (res != DialogResult.Yes)
                {
                    return;
                }

                // The speaker stays in the session for the lines it spoke; without an ordinal it
                // leaves the list and frees its number-pad key.
                Model.DomainModel.Ordinal = null;
                ApplicationContext.Instance.Session.Save();

                ApplicationContext.Instance.Session.SpeakerDeleted(Model.DomainModel.Id);
                ApplicationContext.Instance.Session.OnSpeakerChanged();
            }

            // Without a Closed subscriber the controller goes back to speaker navigation itself.
            if (Closed == null)
            {
                ApplicationContext.Instance.MainController.Navigator.ActivateController<SpeakerNavigationController>();
                return;
            }

            Closed?.Invoke(this, e);
        }
    }
}
