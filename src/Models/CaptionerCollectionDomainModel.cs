namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Collection of captioners; adds no members of its own.
    /// </summary>
    internal class CaptionerCollectionDomainModel : CollectionDomainModel<CaptionerDomainModel>
    {
    }
}
