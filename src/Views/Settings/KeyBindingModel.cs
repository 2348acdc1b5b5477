/*
 * Turns the stored key bindings into one flat object whose string properties a property grid can
 * list, grouped and labelled through the Localized* attributes and shown read-only.
 * FromDomainModel walks the domain bindings and, by reflection, writes each binding's key text
 * into the property whose name equals the binding's name. Settable properties receive that text.
 * Get-only properties carry fixed key texts such as "F1" or "Enter" that the mapping cannot
 * change, because they have no setter. HiddenProperty is the grid's default property but is kept
 * out of view.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Settings
{
    /// <summary>
    /// DefaultProperty names HiddenProperty, which is Browsable(false), so the grid's default entry
    /// is one that never appears as a row and no real binding is singled out.
    /// </summary>
    [DefaultProperty(nameof(HiddenProperty))]
    internal class KeyBindingModel
    {
        /// <summary>
        /// Builds a new instance from the bag of domain bindings and only reads the bag. Each
        /// binding is matched to a property by exact public name, so renaming a property here, or a
        /// binding name, silently drops that binding from the display. A binding whose shortcut is
        /// null, or whose name has no matching property, leaves the property at its default of null
        /// rather than an empty string. A ConcurrentBag enumerates in no fixed order, so if two
        /// bindings share a name, which one ends up shown is not defined.
        /// </summary>
        internal static KeyBindingModel FromDomainModel(ConcurrentBag<KeyBindingDomainModel> domainModels)
        {
            var keyBindingModel = new KeyBindingModel();
            foreach (var model in domainModels)
            {
                var keyBindingType = typeof(KeyBindingModel);
                // GetProperty returns null when no public property has this name; the null check
                // further down skips such bindings instead of throwing.
                var propertyInfo = keyBindingType.GetProperty(model.Name.ToString());
                var keyboardShortcut = model.KeyboardShortcut;
                // The text starts empty so the separator logic below can tell whether anything has
                // been written yet.
                var shortCut = string.Empty;
                if (keyboardShortcut != null)
                {
                    // The main key goes first. Keys.None adds nothing, so a binding with only
                    // modifiers still produces text.
                    if (keyboardShortcut.KeyCode != Keys.None)
                    {
                        shortCut = keyboardShortcut.KeyCode.ToString();
                    }
                    if (keyboardShortcut.RawModifierKeys != null)
                    {
                        // Each modifier is appended in list order and joined with " + " only once
                        // the text is non-empty. Example: key S with modifiers Control, Shift
                        // gives "S + Control + Shift"; no key with Control, Alt gives "Control +
                        // Alt" with no leading separator.
                        foreach (var key in keyboardShortcut.RawModifierKeys)
                        {
                            shortCut += shortCut != string.Empty ? " + " + key.ToString() : key.ToString();
                        }
                    }
                    // Get-only auto-properties such as F1 or AddNewScriptLine have no SetMethod,
                    // so a binding with the same name is skipped and the declared fixed text
                    // stays; without this check SetValue would throw for them.
                    if (propertyInfo != null && propertyInfo.SetMethod != null)
                    {
                        propertyInfo.SetValue(keyBindingModel, shortCut, null);
                    }
                }
            }           
            return keyBindingModel;
        }
        /// <summary>
        /// Settable properties carry ReadOnly(true), so the grid only displays them; in this file
        /// FromDomainModel is their only writer, through reflection. The property name is what must
        /// match a binding's name, while the first argument of each Localized* attribute is a
        /// separate key and may differ from it.
        /// </summary>
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminMovetoTopElementofSidebar", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("MovetoTopElementofSidebar", typeof(SettingsView))]
        public string MoveToTopElementOfSidebar { get; set; }
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminMovetoBottomElementofSidebar", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("MovetoBottomElementofSidebar", typeof(SettingsView))]
        public string MoveToBottomElementOfSidebar { get; set; }
        /// <summary>
        /// These entries use the same Navigation category key as the ones above and the fixed
        /// Navigation keys further down, so they are listed under one category heading in the grid.
        /// </summary>
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("CaptionerMovetoBeginningOfSentence", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("MovetoBeginningOfSentence", typeof(SettingsView))]
        public string MoveToBeginningOfCurrentSentence { get; set; }
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("CaptionerMovetoEndOfSentence", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("MovetoEndOfSentence", typeof(SettingsView))]
        public string MoveToEndOfCurrentSentence { get; set; }
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("CaptionerMovetoBeginningofDocument", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("MovetoBeginningofDocument", typeof(SettingsView))]
        public string MoveToBeginningOfDocument { get; set; }
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("CaptionerMovetoEndofDocument", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("MovetoEndofDocument", typeof(SettingsView))]
        public string MoveToEndOfDocument { get; set; }
        /// <summary>
        /// Control group: the mode, speaker and abbreviation bindings. Each one is filled only when
        /// a domain binding with exactly this property name exists.
        /// </summary>
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("SeperateKeyboard", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("KeyboardSeparation", typeof(SettingsView))]
        public string KeyboardSeparation { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CycleBetweenCaptAndAdminMode", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("CaptioningandAdminModeCycle", typeof(SettingsView))]
        public string CycleBetweenCaptioningAndAdminMode { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerCyclebetweenSpeakers", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("Cycling", typeof(SettingsView))]
        public string CyclingBetweenSpeakers { get; set; }
        /// <summary>
        /// SelectSpeaker1 to SelectSpeaker9 are nine separate properties, each mapped by its own
        /// name; a binding for a tenth speaker would find no property and be skipped.
        /// </summary>
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker1", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker1", typeof(SettingsView))]
        public string SelectSpeaker1 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker2", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker2", typeof(SettingsView))]
        public string SelectSpeaker2 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker3", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker3", typeof(SettingsView))]
        public string SelectSpeaker3 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker4", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker4", typeof(SettingsView))]
        public string SelectSpeaker4 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker5", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker5", typeof(SettingsView))]
        public string SelectSpeaker5 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker6", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker6", typeof(SettingsView))]
        public string SelectSpeaker6 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker7", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker7", typeof(SettingsView))]
        public string SelectSpeaker7 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker8", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker8", typeof(SettingsView))]
        public string SelectSpeaker8 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerSelectSpeaker9", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("SelectSpeaker9", typeof(SettingsView))]
        public string SelectSpeaker9 { get; set; }
        [LocalizedCategory("Control", typeof(SettingsView))]
        [LocalizedDescription("CaptionerCancelAbbreviation", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("CancelAbbreviation", typeof(SettingsView))]
        public string CancelAbbreviation { get; set; }
        /// <summary>
        /// Editing group. FromDomainModel matches the property name, so EraseLetter receives the
        /// binding named EraseLetter, whatever its description key says.
        /// </summary>
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("OpenSelectTickLineBreakDesc", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("OpenSelectTickLineBreak", typeof(SettingsView))]
        public string OpenSelectTickLineBreak { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("EreseTextDesc", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("EraseLetter", typeof(SettingsView))]
        public string EraseLetter { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("EreseWordDesc", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("EraseWord", typeof(SettingsView))]
        public string EraseWord { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("DeleteSelectedDesc", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("Delete", typeof(SettingsView))]
        public string Delete { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("AdminAddtoShortforms", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("AddToShortforms", typeof(SettingsView))]
        public string AddToShortforms { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("AdminAddToAutoCorrections", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("AddToAutoCorrections", typeof(SettingsView))]
        public string AddToAutoCorrections { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("AdminAddToEvents", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("AddToEvents", typeof(SettingsView))]
        public string AddToEvents { get; set; }
        [LocalizedCategory("Editing", typeof(SettingsView))]
        [LocalizedDescription("CaptionerEraseAllText", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("EraseAllTtext", typeof(SettingsView))]
        public string EraseAllText { get; set; }
        /// <summary>
        /// Scripts group; together with AddNewScriptLine and DeleteScriptLine further down, these
        /// make up the script rows.
        /// </summary>
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerPlayScriptWordByWord", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("PlayScriptWordByWord", typeof(SettingsView))]
        public string PlayScriptWordByWord { get; set; }
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerPlayScriptLineByLine", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("PlayScriptLineByLine", typeof(SettingsView))]
        public string PlayScriptLineByLine { get; set; }
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerRemoveScriptWordByWord", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("RemoveScriptWordByWord", typeof(SettingsView))]
        public string RemoveScriptWordByWord { get; set; }
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerRemoveScriptLineByLine", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("RemoveScriptLineByLine", typeof(SettingsView))]
        public string RemoveScriptLineByLine { get; set; }
        /// <summary>
        /// Here the property name CancelScript differs from its display-name key
        /// CancelScriptPlayMode, and a binding must be named CancelScript to fill it. PauseScript
        /// and ResumeScript below work the same way.
        /// </summary>
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerCancelScriptPlayMode", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("CancelScriptPlayMode", typeof(SettingsView))]
        public string CancelScript { get; set; }
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerPauseScriptPlayMode", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("PauseScriptPlayMode", typeof(SettingsView))]
        public string PauseScript { get; set; }
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("ScriptCaptionerResumeScriptPlayMode", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("ResumeScriptPlayMode", typeof(SettingsView))]
        public string ResumeScript { get; set; }
        /// <summary>
        /// ShowOrHideSidebar is the only entry with the Display category key, so that group holds a
        /// single row.
        /// </summary>
        [LocalizedCategory("Display", typeof(SettingsView))]
        [LocalizedDescription("AdminShowHideSidebar", typeof(SettingsView))]
        [ReadOnly(true)]
        [LocalizedDisplayName("ShowHideSidebar", typeof(SettingsView))]
        public string ShowOrHideSidebar { get; set; }
        /// <summary>
        /// From here on the properties are get-only and initialised with constant text, so they
        /// show the same key whatever the stored bindings hold. They lack ReadOnly(true) because a
        /// property grid already treats a property without a setter as read-only.
        /// </summary>
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("GoToFile", typeof(SettingsView))]
        [LocalizedDisplayName("F1", typeof(SettingsView))]
        public string F1 { get; } = "F1";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGoToAddAbbrevation", typeof(SettingsView))]
        [LocalizedDisplayName("F2", typeof(SettingsView))]
        public string F2 { get; } = "F2";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGotoLists", typeof(SettingsView))]
        [LocalizedDisplayName("F3", typeof(SettingsView))]
        public string F3 { get; } = "F3";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGotoCategories", typeof(SettingsView))]
        [LocalizedDisplayName("F4", typeof(SettingsView))]
        public string F4 { get; } = "F4";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGotoSpeakers", typeof(SettingsView))]
        [LocalizedDisplayName("F5", typeof(SettingsView))]
        public string F5 { get; } = "F5";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGotoScripts", typeof(SettingsView))]
        [LocalizedDisplayName("F6", typeof(SettingsView))]
        public string F6 { get; } = "F6";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGotoSetup", typeof(SettingsView))]
        [LocalizedDisplayName("F7", typeof(SettingsView))]
        public string F7 { get; } = "F7";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminGotoSettings", typeof(SettingsView))]
        [LocalizedDisplayName("F8", typeof(SettingsView))]
        public string F8 { get; } = "F8";
        /// <summary>
        /// The arrow-key rows show the Keys member names Up, Down, Left and Right, the same form
        /// that Keys.ToString() gives in FromDomainModel.
        /// </summary>
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminMoveuponsidebar", typeof(SettingsView))]
        [LocalizedDisplayName("Moveuponsidebar", typeof(SettingsView))]
        public string Up { get; } = "Up";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminMovedownonsidebar", typeof(SettingsView))]
        [LocalizedDisplayName("Movedownonsidebar", typeof(SettingsView))]
        public string Down { get; } = "Down";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminMoveleftonsidebar", typeof(SettingsView))]
        [LocalizedDisplayName("Moveleftonsidebar", typeof(SettingsView))]
        public string Left { get; } = "Left";
        [LocalizedCategory("Navigation", typeof(SettingsView))]
        [LocalizedDescription("AdminMoverightonsidebar", typeof(SettingsView))]
        [LocalizedDisplayName("Moverightonsidebar", typeof(SettingsView))]
        public string Right { get; } = "Right";
        /// <summary>
        /// The texts "Enter" and "Delete" are literals and do not come from any binding, so they
        /// change only when edited here.
        /// </summary>
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("AdminAddNewLineInScript", typeof(SettingsView))]
        [LocalizedDisplayName("AddNewLineInScript", typeof(SettingsView))]
        public string AddNewScriptLine { get; } = "Enter";
        [LocalizedCategory("Scripts", typeof(SettingsView))]
        [LocalizedDescription("AdminDeleteLineFromScript", typeof(SettingsView))]
        [LocalizedDisplayName("DeleteLineFromScript", typeof(SettingsView))]
        public string DeleteScriptLine { get; } = "Delete";
        /// <summary>
        /// HiddenProperty holds its own name and sits in a category of that name; Browsable(false)
        /// hides it, and its visible role in this code is as the DefaultProperty target named on
        /// the class.
        /// </summary>
        [Category(nameof(HiddenProperty))]
        [ReadOnly(true)]
        [Browsable(false)]
        public string HiddenProperty { get; } = nameof(HiddenProperty);
    }
}
