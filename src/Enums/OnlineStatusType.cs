namespace BeltaFen.Desktop.Enums
{
    internal enum OnlineStatusType
    {
        /// <summary>
        /// Any is 0, so a default-initialized status is neither Online nor Offline; a filter reads it as either.
        /// </summary>
        Any = 0,
        Online = 1,
        Offline = 2
    }
}
