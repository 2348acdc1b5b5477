/*
 * Typed collection of sub-lists with no behavior beyond its base.
 */
namespace BeltaFen.Desktop.Models
{
    internal class SubListCollectionDomainModel : CollectionDomainModel<SubListDomainModel>
    {
        public SubListCollectionDomainModel() : base()
        {
        }
    }
}
