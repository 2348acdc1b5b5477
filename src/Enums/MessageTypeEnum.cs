/*
 * Gives each message kind an explicit number from 1 to 6, leaving 0 unnamed.
 */
namespace BeltaFen.Desktop.Enums
{
    internal enum MessageTypeEnum
    {
        SpeakerChanged = 1,
        LineChanged = 2,
        DesktopChanged = 3,
        ReadResponseChanged = 4,
        ShowSpeakerNameChanged = 5,
        PingMessage = 6
    }
}
