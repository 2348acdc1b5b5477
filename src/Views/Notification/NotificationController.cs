/*
 * Builds the notification model from the domain notifications once, at construction, and shows it
 * in the bottom-area view.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Notification;

namespace BeltaFen.Desktop.Views.Notification
{
    partial class NotificationController : ControllerBase
    {
        private NotificationModel Model;

        public NotificationController() : base()
        {
            Model = NotificationModel.FromDomainModel();
        }

        internal override ViewBase OnViewSetup()
        {
            return new NotificationView(Model, ViewAreaTypes.Bottom);
        }
    }
}
