/*
 * Runs the dialog that starts a new named session. It builds the view over a model taken from the
 * current session and handles the view's submit. On OK with a valid name, it reads the current
 * session and writes it to session.json. It then replaces the domain model with a fresh session of
 * that name, clears both item lists of the application session, raises the secondary-screen and
 * captioning reset events and posts a notification. Any other result is passed on unchanged
 * through DialogSubmitted.
 */
using System;
using System.Windows.Forms;

using FluentValidation.Attributes;

using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.File.Add
{
    internal class FileAddController : ControllerBase
    {
        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        private FileAddModel Model;

        public FileAddController()
        {
            // The model is built once per controller, so every view from OnViewSetup shares the
            // same instance.
            this.Model = FileAddModel.FromDomainModel();
        }

        #region Methods

        internal override ViewBase OnViewSetup()
        {
            FileAddView view = new FileAddView(this.Model, ViewAreaTypes.Left);
            // The view only reports the pressed button; all session changes happen in
            // View_DialogSubmitted.
            view.DialogSubmitted += View_DialogSubmitted;
            return view;
        }

        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            if (e.Data == DialogResult.OK)
            {
                // An invalid name returns early without raising DialogSubmitted.
                if (!this.Model.IsValid)
                {
                    return;
                }

                SessionDomainModel session;

                // A session with no path is read from session.json instead.
                if (!string.IsNullOrEmpty(this.Model.DomainModel.SessionPath))
                {
                    session = Serializer.Load<SessionDomainModel>(this.Model.DomainModel.SessionPath);
                }
                else
                {
                    session = Serializer.Load<SessionDomainModel>("session.json");
                }

                // Whichever file the session was read from, it is written to session.json before
                // the domain model is replaced.
                Serializer.Save("session.json", session);

                this.Model.DomainModel = new SessionDomainModel() { SessionName = this.Model.Name };
                // With an empty path, the next OK on this dialog reads session.json through the
                // branch above.
                this.Model.DomainModel.SessionPath = string.Empty;
                this.Model.DomainModel.Save();

                // The application session is renamed and emptied to match the new domain model.
                ApplicationContext.Instance.Session.SessionName = this.Model.Name;
                ApplicationContext.Instance.Session.SessionPath = string.Empty;
                ApplicationContext.Instance.Session.Session.Items.Clear();
                ApplicationContext.Instance.Session.SessionLocal.Items.Clear();

                // The reset events are raised only after both item lists are cleared, so handlers
                // see the emptied session.
                SecondaryScreenResetEventArgs.TriggerSecondaryScreenResetEvent(this, new System.EventArgs());
                CaptioningResetEventArgs.TriggerCaptioningResetEvent(this, new System.EventArgs());

                // The notification name is a timestamp down to milliseconds; the text shows only
                // hours, minutes and seconds.
                ApplicationContext.Instance.Model.Notifications.Add(
                    new NotificationDomainModel() { Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"), Notification = DateTime.Now.ToString("HH:mm:ss") + ": Session project \"" + this.Model.Name + "\" has been added." }
                );
            }

            // Reached for Cancel and for a valid OK, but not for an invalid OK.
            DialogSubmitted?.Invoke(this, e);
        }

        #endregion
    }
}
