/*
 * Supplies the key bindings used for keyboard input. Each binding ties one action to a keyboard
 * shortcut and to the modes in which it applies. LoadKeyBindings returns the bindings the main
 * model already holds whenever there are any, and otherwise falls back to the built-in table from
 * DefaultKeyBindings. The shortcuts are KeyboardShortcut values, whose equality checks compare the
 * key code and the set of modifier keys. So the modifier keys written in the table must match a
 * captured shortcut key for key, apart from lock keys in EqualsIgnoreLockKeys, for those checks to
 * succeed.
 */
namespace BeltaFen.Desktop.Models
{
    using System.Collections.Concurrent;
    using System.Linq;
    using Enums;

    /// <summary>
    /// A plain mutable record: all three members are auto-properties with no validation, so any
    /// combination, including a null shortcut, can be stored.
    /// </summary>
    internal class KeyBindingDomainModel
    {
        /// <summary>
        /// The action the binding triggers; despite its name it holds a KeyBindingType value, not
        /// display text.
        /// </summary>
        public KeyBindingType Name { get; set; }

        /// <summary>
        /// The keys that trigger the action. In the defaults, modifiers are given as left-side keys
        /// such as LControlKey, and KeyboardShortcut compares modifiers by list membership, so a
        /// shortcut recorded with RControlKey would not equal one recorded with LControlKey.
        /// </summary>
        public KeyboardShortcut KeyboardShortcut { get; set; }

        /// <summary>
        /// Modes in which the binding applies. Values are combined with |, as in Admin | Captioner
        /// for the mode-cycling entry, so one entry can cover several modes. The defaults reuse the
        /// same key in different modes; for example Return is OpenSelectTickLineBreak in Captioner
        /// and AddNewScriptLine in Admin.
        /// </summary>
        public KeyBindingModeType KeyBindingModeType { get; set; }

        /// <summary>
        /// Chooses between the model's bindings and the built-in defaults. The first branch hands
        /// back whatever model.KeyBindings yields, without making a copy here. The default branch
        /// builds a new bag and does not write it back into the model, so a later call on the same
        /// empty model builds another fresh table.
        /// </summary>
        internal static ConcurrentBag<KeyBindingDomainModel> LoadKeyBindings(MainDomainModel model)
        {
            // A single saved entry is enough to use the saved set as it is. Nothing is merged, so
            // an action missing from a non-empty saved set gets no default shortcut from this
            // method.
            if (model.KeyBindings.Any())
                return model.KeyBindings;
            // Reached only when the model's bag is empty; the caller then gets a newly built
            // default table.
            return DefaultKeyBindings();
        }

        /// <summary>
        /// Builds the built-in table from scratch on every call, so each caller gets its own new
        /// binding and shortcut objects, and changing one result cannot alter a later one. Because
        /// the result is a ConcurrentBag, enumeration order is not the order written below, so code
        /// should find entries by Name rather than by position. The Captioner speaker actions use
        /// the numeric keypad: NumPad1 to NumPad9 select speakers 1 to 9, and NumPad0 deselects.
        /// </summary>
        internal static ConcurrentBag<KeyBindingDomainModel> DefaultKeyBindings()
        {
            // Keys.Prior and Keys.Next are the Page Up and Page Down keys, and LMenu is the left
            // Alt key. Several keys are bound more than once, each time in a different mode. End
            // is MoveToEndOfCurrentSentence in Captioner and CancelScript in ScriptCaptioner. Back
            // is EraseLetter in Captioner and PauseScript in ScriptCaptioner. The arrow keys are
            // the Up, Down, Left and Right actions in Admin but play or remove script words and
            // lines in ScriptCaptioner. Ctrl+Q cycles modes, while Ctrl+Shift+Q is a separate
            // shortcut bound in all three modes, since modifier lists of different lengths never
            // compare equal.
            return new ConcurrentBag<KeyBindingDomainModel>
            {
                new KeyBindingDomainModel { Name = KeyBindingType.MoveToTopElementOfSidebar, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Prior }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.MoveToBottomElementOfSidebar, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Next }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.MoveToBeginningOfCurrentSentence, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Home }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.MoveToEndOfCurrentSentence, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.End }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.MoveToBeginningOfDocument, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Home, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.MoveToEndOfDocument, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.End, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.CycleBetweenCaptioningAndAdminMode, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Q, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Admin | KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.CyclingBetweenSpeakers, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Tab }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker1, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad1 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker2, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad2 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker3, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad3 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker4, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad4 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker5, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad5 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker6, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad6 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker7, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad7 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker8, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad8 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.SelectSpeaker9, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad9 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.DeselectSpeaker, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.NumPad0 }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.CancelAbbreviation, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Space, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.OpenSelectTickLineBreak, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Return }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.EraseLetter, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Back }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.EraseWord, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Back, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.Delete, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Delete }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.AddToShortforms, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F9 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.AddToAutoCorrections, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F10 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.AddToEvents, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F11 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.AddNewScriptLine, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Return }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.DeleteScriptLine, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Delete }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.PlayScriptWordByWord, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Right }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.PlayScriptLineByLine, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Down }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.RemoveScriptWordByWord, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Left }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.RemoveScriptLineByLine, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Up }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.CancelScript, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.End }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.PauseScript, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Back }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.ShowOrHideSidebar, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F12 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F1, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F1 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F2, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F2 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F3, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F3 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F4, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F4 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F5, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F5 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F6, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F6 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F7, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F7 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.F8, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.F8 }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.Up, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Up }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.Down, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Down }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.Left, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Left }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.Right, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Right }, KeyBindingModeType = KeyBindingModeType.Admin },
                new KeyBindingDomainModel { Name = KeyBindingType.ResumeScript, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Back, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LMenu }).ToList() }, KeyBindingModeType = KeyBindingModeType.ScriptCaptioner },
                new KeyBindingDomainModel { Name = KeyBindingType.EraseAllText, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Delete, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Captioner },
                new KeyBindingDomainModel { Name = KeyBindingType.KeyboardSeparation, KeyboardShortcut = new KeyboardShortcut { KeyCode = System.Windows.Forms.Keys.Q, RawModifierKeys = (new[] { System.Windows.Forms.Keys.LControlKey, System.Windows.Forms.Keys.LShiftKey }).ToList() }, KeyBindingModeType = KeyBindingModeType.Admin | KeyBindingModeType.Captioner | KeyBindingModeType.ScriptCaptioner },
            };
        }
    }
}
