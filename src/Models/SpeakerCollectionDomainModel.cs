/*
 * Typed collection of speakers with no behavior beyond its base.
 */
namespace BeltaFen.Desktop.Models
{
    internal class SpeakerCollectionDomainModel : CollectionDomainModel<SpeakerDomainModel>
    {
        public SpeakerCollectionDomainModel() : base()
        {

        }
    }
}
