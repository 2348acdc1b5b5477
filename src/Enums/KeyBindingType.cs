/*
 * Lists the keyboard actions that can be bound: function keys, arrows, sidebar and cursor moves,
 * speaker choice, text editing, list additions and script playback.
 */
namespace BeltaFen.Desktop.Enums
{
    internal enum KeyBindingType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member. Each later member is
        /// one more than the one before, ending at ShowOrHideSidebar = 50.
        /// </summary>
        F1 = 1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        Up,
        Down,
        Left,
        Right,
        MoveToTopElementOfSidebar,
        MoveToBottomElementOfSidebar,
        MoveToBeginningOfCurrentSentence,
        MoveToEndOfCurrentSentence,
        MoveToBeginningOfDocument,
        MoveToEndOfDocument,
        KeyboardSeparation,
        CycleBetweenCaptioningAndAdminMode,
        CyclingBetweenSpeakers,
        /// <summary>
        /// SelectSpeaker1 through SelectSpeaker9 run from 22 to 30, so speaker n maps to 21 + n.
        /// </summary>
        SelectSpeaker1,
        SelectSpeaker2,
        SelectSpeaker3,
        SelectSpeaker4,
        SelectSpeaker5,
        SelectSpeaker6,
        SelectSpeaker7,
        SelectSpeaker8,
        SelectSpeaker9,
        DeselectSpeaker,
        CancelAbbreviation,
        OpenSelectTickLineBreak,
        EraseLetter,
        EraseWord,
        Delete,
        AddToShortforms,
        AddToAutoCorrections,
        AddToEvents,
        AddNewScriptLine,
        DeleteScriptLine,
        PlayScriptWordByWord,
        PlayScriptLineByLine,
        RemoveScriptWordByWord,
        RemoveScriptLineByLine,
        CancelScript,
        PauseScript,
        ResumeScript,
        EraseAllText,
        ShowOrHideSidebar
    }
}
