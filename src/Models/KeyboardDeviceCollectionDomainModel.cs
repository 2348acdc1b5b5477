namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Collection of keyboards; adds no members of its own.
    /// </summary>
    internal class KeyboardDeviceCollectionDomainModel : CollectionDomainModel<KeyboardDevice>
    {
    }
}
