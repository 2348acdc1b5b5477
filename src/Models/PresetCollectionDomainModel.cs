/*
 * Typed collection of presets with no behavior beyond its base.
 */
namespace BeltaFen.Desktop.Models
{
    internal class PresetCollectionDomainModel : CollectionDomainModel<PresetDomainModel>
    {
        public PresetCollectionDomainModel() : base()
        {
        }
    }
}
