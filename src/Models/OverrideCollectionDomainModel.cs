/*
 * Typed collection of override items; it adds nothing to the generic base.
 */
namespace BeltaFen.Desktop.Models
{
    internal class OverrideCollectionDomainModel : CollectionDomainModel<OverrideDomainModel>
    {
    }
}
