/*
 * Exposes the current notification text and the domain notification collection. The view
 * subscribes to that collection to receive later notifications.
 */
using BeltaFen.Desktop.Views.Notification;
using System.Linq;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Notification
{
    internal class NotificationModel : ModelBase
    {
        private string? notification;
        private NotificationCollectionDomainModel? collectionDomainModel;

        public string? Notification
        {
            get => notification;
            set => SetProperty(ref notification, value);
        }

        public NotificationCollectionDomainModel? CollectionDomainModel
        {
            get => collectionDomainModel;
            set => SetProperty(ref collectionDomainModel, value);
        }

        internal static NotificationModel FromDomainModel()
        {
            NotificationCollectionDomainModel collection = ApplicationContext.Instance.Model.Notifications;

            NotificationModel result = new()
            {
				Notification = collection.Items
                    .OrderByDescending(x => x.Name)
                    .FirstOrDefault()?.Notification,

                CollectionDomainModel = collection
			};

            return result;
        }
    }
}
