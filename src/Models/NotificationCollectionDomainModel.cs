/*
 * Typed collection of notification items; it adds nothing to the generic base.
 */
namespace BeltaFen.Desktop.Models
{
    internal class NotificationCollectionDomainModel : CollectionDomainModel<NotificationDomainModel>
    {
    }
}
