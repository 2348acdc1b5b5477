namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Collection of abbreviations; adds no members of its own.
    /// </summary>
    internal class AbbreviationCollectionDomainModel : CollectionDomainModel<AbbreviationDomainModel>
    {
    }
}
