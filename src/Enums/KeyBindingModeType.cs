/*
 * Flag values for key binding modes; Unknown is zero, others combine bitwise.
 */
using System;

namespace BeltaFen.Desktop.Enums
{
    [Flags]
    enum KeyBindingModeType
    {
        Unknown = 0,
        Admin = 1,
        Captioner = 2,
        ScriptCaptioner = 4
    }
}
