/*
 * Runs the rename dialog for the current session. On OK with a valid name, it sets the new name on
 * the session domain model, saves the application session and posts a notification with the old
 * and new names. Any other result is only passed on through DialogSubmitted.
 */
using System;
using System.Windows.Forms;

using FluentValidation.Attributes;

using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.File.Edit
{
    internal class FileEditSessionNameController : ControllerBase
    {
        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        private FileEditSessionNameModel Model;

        public FileEditSessionNameController()
        {
            // The model is built once, so it starts with the session name as it was when the
            // controller was created.
            this.Model = FileEditSessionNameModel.FromDomainModel();
        }

        #region Methods

        internal override ViewBase OnViewSetup()
        {
            FileEditSessionNameView view = new FileEditSessionNameView(this.Model, ViewAreaTypes.Left);
            view.DialogSubmitted += View_DialogSubmitted;
            return view;
        }

        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            if (e.Data == DialogResult.OK)
            {
                // An invalid name returns early without raising DialogSubmitted, so the dialog
                // stays open.
                if (!this.Model.IsValid)
                {
                    return;
                }

                var session = this.Model.DomainModel;
                // The old name must be read before the assignment below, because the notification
                // text needs both names.
                var oldName = session.SessionName;

                session.SessionName = this.Model.Name;

                // Saving happens only after the new name has been set.
                ApplicationContext.Instance.Session.Save();

                var localNotifications = ApplicationContext.Instance.Model.Notifications;

                var notificationDomainModel = new Models.NotificationDomainModel() {Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"), Notification = DateTime.Now.ToString("HH:mm:ss") + ": Session project \"" + oldName + "\" has been renamed to \"" + session.SessionName + "\"." };
                localNotifications.Add(notificationDomainModel);
            }

            // Reached for Cancel and for a valid OK, with the original result.
            DialogSubmitted?.Invoke(this, e);
        }

        #endregion
    }
}
