namespace BeltaFen.Desktop.Enums
{
    internal enum OnlineStatusType
    {
        /// <summary>
        /// No member has value 0, so a default-initialized status is neither Online nor Offline.
        /// </summary>
        Online = 1,
        Offline = 2
    }
}
