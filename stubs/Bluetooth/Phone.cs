// Stand-in for a phone near the Bluetooth LE adapter (part of the WinRT Bluetooth LE stand-in).
// When the environment variable BELTAFEN_PHONE_DIR names a folder, one phone is near: it
// advertises the BeltaFen service; reading its read characteristic returns the bytes of read.json
// in that folder (the phone's MobileAppUuid, SelectedDesktopUuid, SessionPin and IsLogged), and
// every write to its write characteristic appends the text written as one line to written.txt
// there. Without the variable no phone is near.
using System;
using System.IO;

namespace Windows.Devices.Bluetooth
{
    internal static class StandInPhone
    {
        internal const ulong Address = 0x0000A0B1C2D3E4F5;
        internal static readonly Guid ServiceUuid = Guid.Parse("4166549f-16a0-4a62-8186-56bc280fa20d");
        internal static readonly Guid WriteUuid = Guid.Parse("00002A3D-0000-1000-8000-00805F9B34FB");
        internal static readonly Guid ReadUuid = Guid.Parse("00002A3E-0000-1000-8000-00805F9B34FB");

        private static string Folder => Environment.GetEnvironmentVariable("BELTAFEN_PHONE_DIR");

        internal static bool IsNear => !string.IsNullOrEmpty(Folder);
        internal static string ReadFile => Path.Combine(Folder, "read.json");
        internal static string WrittenFile => Path.Combine(Folder, "written.txt");
    }
}
