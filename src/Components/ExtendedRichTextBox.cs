/*
 * Extends RichTextBox so each logical line can open with a speaker prefix ending in
 * PredefinedTextSuffix, and keeps typing, erasing, line joins and caret moves out of that prefix.
 * A hidden non-wrapping RichTextBox, tmpRtb, mirrors Text so that caret line and column are
 * counted in logical lines. Edit methods and OnTextChanged copy Text into it, and the position
 * properties read it, so it must be refreshed after a change before those properties are trusted.
 * The Process methods take the speaker expected for the current line and mostly return false when
 * an edit would touch a prefix. They rewrite or join lines when needed and report through an out
 * parameter how many lines vanished; a blocked Backspace, Delete or word erase at a body start
 * falls back to RemoveLineAndMoveTextUp, which merges the line into the previous one. A virtual
 * caret is drawn as a white line on the window, blinked by a timer at the system blink rate, and
 * repositioned by RedrawVirtualCaret after edits and moves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;

namespace BeltaFen.Desktop.Components
{
    // BeltaFen.Desktop.EventArgs is a namespace: EventArgs here is the system's.
    using EventArgs = System.EventArgs;

    /// <summary>
    /// Rich text box with predefined text (speaker) at the start of lines and a virtual caret.
    /// </summary>
    public class ExtendedRichTextBox : RichTextBox
    {
        /// <summary>
        /// Edit-control message that, with wParam 1, makes the control's text include soft
        /// line-break characters at word-wrap points; GetWrappedLines sends it before reading the
        /// text.
        /// </summary>
        private const uint EM_FMTLINES = 0x00C8;
        /// <summary>
        /// Standard messages that read the window text and its length in characters;
        /// GetWrappedLines uses both, so the read includes the soft breaks EM_FMTLINES turned on.
        /// </summary>
        private const uint WM_GETTEXT = 0x000D;
        private const uint WM_GETTEXTLENGTH = 0x000E;
        /// <summary>
        /// Pixel width of the drawn caret line and of the area invalidated to erase it.
        /// </summary>
        private const int CARET_WIDTH = 1;
        /// <summary>
        /// Hidden copy with word wrap off, so its line and column queries count lines split at '\n'
        /// rather than display rows. Its Text must equal this control's Text for
        /// ActiveLinePosition, ActiveColumnPosition and CurrentLine to be right, which is why edits
        /// and OnTextChanged copy Text into it.
        /// </summary>
        private readonly RichTextBox tmpRtb;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetCaretPos(out Point lpPoint);

        /// <summary>
        /// Used in the constructor to set the blink timer to the system caret blink interval in
        /// milliseconds.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetCaretBlinkTime();

        /// <summary>
        /// Called at the end of RedrawVirtualCaret to show the system caret on this control's
        /// handle.
        /// </summary>
        [DllImport("user32")]
        private static extern bool ShowCaret(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int MapVirtualKey(uint uCode, uint uMapType);

        /// <summary>
        /// Three SendMessage overloads serve GetWrappedLines: an int wParam for EM_FMTLINES, IntPtr
        /// for WM_GETTEXTLENGTH, and a StringBuilder buffer that WM_GETTEXT fills.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, int wParam, System.Text.StringBuilder lParam);

        #region Properties

        /// <summary>
        /// Separator that ends a speaker prefix. A line's prefix runs up to and including the first
        /// occurrence of this string; with an empty suffix IndexOf returns 0, so every prefix has
        /// length 0.
        /// </summary>
        public string PredefinedTextSuffix { get; set; }
        public int AreaId { get; set; }

        #region Public properties for positions

        /// <summary>
        /// Logical line index of the caret, read from tmpRtb without refreshing it first, so it
        /// relies on the last copy made by OnTextChanged or an edit method.
        /// </summary>
        public int ActiveLinePosition 
            => tmpRtb.GetLineFromCharIndex(SelectionStart);

        public int ActiveColumnPosition
        {
            get
            {
                tmpRtb.Text = Text;
                tmpRtb.SelectionStart = SelectionStart;
                return SelectionStart - tmpRtb.GetFirstCharIndexOfCurrentLine();
            }
        }

        /// <summary>
        /// Returns column position without predefined text.
        /// </summary>
        public int ActiveColumnPositionWithoutPreDefinition 
            => ActiveColumnPosition - PredefinedTextLengthCurrentLine;
        /// <summary>
        /// Index just past the selection; it equals SelectionStart when nothing is selected, which
        /// is how the methods below detect a bare caret.
        /// </summary>
        public int SelectionEnd 
            => SelectionStart + SelectionLength;

        #endregion Public properties for positions

        #region Code behind properties

        /// <summary>
        /// Gets or sets predefined text (speaker) of current line.
        /// </summary>
        public string PredefinedTextCurrentLine
        {
            // Returns the prefix without its suffix. Example: line "Ann: hi" with suffix ": " has
            // prefix length 5, so Substring(0, 3) gives "Ann"; a line without the suffix gives an
            // empty string.
            get
            {
                if (PredefinedTextLengthCurrentLine == 0)
                {
                    return string.Empty;
                }

                var result = CurrentLine.Substring(0, PredefinedTextLengthCurrentLine - PredefinedTextSuffix.Length);
                return result;
            }
            // A null or empty name is ignored. Only the name part before the suffix is replaced,
            // and the caret keeps the same offset inside the line's body.
            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // Saved before the replacement, because the prefix length, and so this value,
                // changes once the name is swapped.
                var previousActiveColumnPositionWithoutPreDefinition = ActiveColumnPositionWithoutPreDefinition;
                var length = PredefinedTextLengthCurrentLine - PredefinedTextSuffix.Length;
                // Selects the old name from the line start; with no prefix the length is minus the
                // suffix length, clamped to 0, so the new name is inserted at the line start.
                Select(SelectionStart - ActiveColumnPosition, length > 0 ? length : 0);
                // On an empty line the suffix is added too, so the line gets a full prefix.
                SelectedText = string.IsNullOrEmpty(CurrentLine) ? value + PredefinedTextSuffix : value;
                // SelectedText leaves the caret right after the new name; adding the suffix length
                // and the saved body offset restores the body position. Example: "Ann: hi" with
                // the caret at 7 (body offset 2) and new name "Bobby": the caret goes to 5, then 5
                // + 2 + 2 = 9, the end of "Bobby: hi".
                SelectionStart = SelectionStart + PredefinedTextSuffix.Length + previousActiveColumnPositionWithoutPreDefinition;
            }
        }

        /// <summary>
        /// Returns length of predefined text.
        /// </summary>
        public int PredefinedTextLengthCurrentLine
        {
            // Prefix length including the suffix, taken at the first occurrence of the suffix
            // anywhere in the current line; 0 when the suffix is absent.
            get
            {
                var predefinedTextLength = CurrentLine.IndexOf(PredefinedTextSuffix);
                return predefinedTextLength < 0 ? 0 : predefinedTextLength + PredefinedTextSuffix.Length;
            }
        }

        /// <summary>
        /// Returns text of current line.
        /// </summary>
        public string CurrentLine
        {
            // Empty text gives an empty line, so Lines is not indexed when it has no entries;
            // otherwise this is the logical line at ActiveLinePosition.
            get => Text.Length == 0 ? string.Empty : Lines[ActiveLinePosition];
            set
            {
                var firstLinePosition = tmpRtb.GetFirstCharIndexFromLine(ActiveLinePosition);
                var lastLinePostion = ActiveLinePosition < Lines.Length - 1
                    ? tmpRtb.GetFirstCharIndexFromLine(ActiveLinePosition + 1) - 1
                    : Text.Length;
                Select(firstLinePosition, lastLinePostion - firstLinePosition);
                SelectedText = value;
            }
        }

        #region For typing

        /// <summary>
        /// Returns whether typing is allowed on current position or not.
        /// False is returned when position is between predefined area (speaker name).
        /// </summary>
        public bool AllowedToTypeOnCurrentPosition => ActiveColumnPosition >= PredefinedTextLengthCurrentLine;


        #endregion For typing

        #region For special keys functionality

        /// <summary>
        /// A bare caret may erase only when its column is past the prefix, so Backspace at the body
        /// start is refused here and handled as a line join by ProcessBackspace; a selection must
        /// pass AllowedToClearSelectedText.
        /// </summary>
        public bool AllowedToBackspace
        {
            get
            {
                if (SelectionStart == SelectionEnd)
                {
                    return ActiveColumnPosition > PredefinedTextLengthCurrentLine;
                }

                return AllowedToClearSelectedText;
            }
        }

        /// <summary>
        /// A bare caret may delete when it is in the body and not at the line's end index from
        /// GetLastPositionInLine; deleting there would join lines, which ProcessDelete handles
        /// separately.
        /// </summary>
        public bool AllowedToDelete
        {
            get
            {
                if (SelectionStart == SelectionEnd)
                {
                    var endLinePosition = GetLastPositionInLine(ActiveLinePosition);
                    return ActiveColumnPosition >= PredefinedTextLengthCurrentLine &&
                           SelectionStart != endLinePosition; //last line char index
                }

                return AllowedToClearSelectedText;
            }
        }

        /// <summary>
        /// A selection may be erased only when both its start and its end lie at or after the
        /// prefix end of their own lines, so no prefix loses characters. A bare caret returns
        /// false.
        /// </summary>
        public bool AllowedToClearSelectedText
        {
            get
            {
                if (SelectionStart == SelectionEnd)
                {
                    return false;
                }
                var selectionStartLinePosition = ActiveLinePosition;
                var selectionStartPredefinedLength = GetPredefinedTextLengthForLine(selectionStartLinePosition);
                var selectionStartLineFirstPosition = GetFirstPositionInLine(selectionStartLinePosition);
                // Start column inside the prefix. Example: prefix length 5 and the start at column
                // 3 of its line gives 5 > 3, so the erase is refused.
                if (selectionStartPredefinedLength > SelectionStart - selectionStartLineFirstPosition)
                {
                    return false;
                }
                // The end's line is looked up separately, since a selection can span lines with
                // different prefixes.
                var selectionEndLinePostion = GetLineFromCharIndex(SelectionEnd);
                var selectionEndPreDefinedLength = GetPredefinedTextLengthForLine(selectionEndLinePostion);
                var selectionEndLineFirstPosition = GetFirstPositionInLine(selectionEndLinePostion);
                if (selectionEndPreDefinedLength > SelectionEnd - selectionEndLineFirstPosition)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion For special keys functionality

       
        /// <summary>
        /// Gets text without predefined text of current line.
        /// </summary>
        public string TextWithoutPreDefinitionCurrentLine => CurrentLine.Substring(PredefinedTextLengthCurrentLine);

        /// <summary>
        /// Returns a column, the prefix length of the caret's line, not an absolute index as
        /// GetFirstPositionForTypingInLine does. tmpRtb is refreshed first because CurrentLine
        /// takes its line index from it.
        /// </summary>
        public int FirstPositionForTypingCurrentLine
        {
            get
            {
                tmpRtb.Text = Text;
                tmpRtb.SelectionStart = SelectionStart;
                return PredefinedTextLengthCurrentLine;
            }
        }

        #endregion Code behind properties

        #endregion Properties

        /// <summary>
        /// Windows Forms timer, so ticks run on the UI thread; each tick flips the drawn caret
        /// between shown and erased.
        /// </summary>
        private readonly Timer _timerCaret = new Timer();
        
        /// <summary>
        /// Reads ApplicationContext.Instance settings and session, so they must be available before
        /// the control is created.
        /// </summary>
        public ExtendedRichTextBox()
        {
            // Word wrap off on the mirror makes its line numbers follow '\n' only.
            tmpRtb = new RichTextBox();
            tmpRtb.WordWrap = false;
            // Caret height is the settings font weight times 1.5, truncated; for example 12 gives
            // 18 pixels.
            _caretHeight = (int)(ApplicationContext.Instance.Model.Settings.ApplicationSettings.FontWeight * 1.5);
            // Blink interval follows the system caret blink time.
            _timerCaret.Interval = (int)GetCaretBlinkTime();
            _timerCaret.Tick += new EventHandler(TimerCaretTick);
            var showSpeaker = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
            // Without speaker names the suffix is empty, so no line is treated as having a prefix.
            PredefinedTextSuffix = showSpeaker ? ": " : "";
        }

        /// <summary>
        /// Runs the default constructor first, then overrides the suffix it chose.
        /// </summary>
        public ExtendedRichTextBox(string predefinedTextSuffix) : this()
        {
            PredefinedTextSuffix = predefinedTextSuffix;
        }

        #region New actions

        /// <summary>
        /// After the base class places the caret at the click, a caret inside a prefix is pushed to
        /// the body start and the drawn caret follows.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            MoveCaretToFirstPositionAllowedForTyping();
            RedrawVirtualCaret();
        }

        /// <summary>
        /// Scrolling moves the caret's pixel position, so the drawn caret is recomputed.
        /// </summary>
        protected override void OnVScroll(EventArgs e)
        {
            base.OnVScroll(e);

            RedrawVirtualCaret();
        }

        /// <summary>
        /// Puts the caret at the end of the text and scrolls there when the binding context
        /// changes.
        /// </summary>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            SelectionStart = TextLength;
            ScrollToCaret();
            RedrawVirtualCaret();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // The mirror is updated before the event is raised, so TextChanged handlers that read
            // line or column properties see the new text.
            tmpRtb.Text = Text;
            base.OnTextChanged(e);
        }

        #endregion
        
        #region Font
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Height comes from application settings, not from the new Font; the caret is then
            // redrawn and scrolled into view.
            _caretHeight = (int)(ApplicationContext.Instance.Model.Settings.ApplicationSettings.FontWeight * 1.5);
            RedrawVirtualCaret();
            ScrollToCaret();
        }

        #endregion Font

        /// <summary>
        /// The caret ends after the inserted text, as on Windows; Mono leaves it behind when the
        /// insert makes the line wrap, and its SelectionStart setter keeps the old selection length.
        /// </summary>
        public override string SelectedText
        {
            get => base.SelectedText;
            set
            {
                var start = SelectionStart;
                base.SelectedText = value;
                // A null value counts as zero characters when placing the caret.
                Select(start + (value ?? "").Length, 0);
            }
        }

        /// <summary>
        /// Mono raises VScroll while it empties the box for the new text, and reads the caret's old
        /// line then, which fails past the first line: the caret is put at the start first.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                Select(0, 0);
                base.Text = value;
            }
        }

        #region Custom actions: process possible chars

        /// <summary>
        /// Sets the current line's speaker through the private setter, which ignores a null or
        /// empty name, then refreshes the mirror and the caret.
        /// </summary>
        public void ChangePredefinedText(string predefinedText)
        {
            PredefinedTextCurrentLine = predefinedText;
            tmpRtb.Text = Text;
            RedrawVirtualCaret();
        }

        /// <summary>
        /// Processes pressed key char, returns true if operation succeeded, false if failed.
        /// </summary>
        public bool ProcessChar(string predefinedText, char input)
        {
            // A caret inside the prefix is moved to the body start and the char is dropped,
            // returning false.
            if (!AllowedToTypeOnCurrentPosition)
            {
                MoveCaretToBeginOfLine();
                tmpRtb.Text = Text;
                return false;
            }

            // Inserts the char over any selection; the SelectedText override leaves the caret
            // after it.
            SelectedText = input.ToString();
            // When the line's speaker differs from the one passed, including a line with no
            // prefix, the line is rebuilt with the new prefix and the caret is shifted by the
            // change in prefix length. Example: "Ann: hi" with the caret at 7 and speaker "Bobby":
            // 7 - 5 + 7 = 9, the end of "Bobby: hi".
            if (!PredefinedTextCurrentLine.Equals(predefinedText))
            {
                var newCurrentLine = predefinedText + PredefinedTextSuffix;
                var newSelactionStart = SelectionStart - PredefinedTextLengthCurrentLine +
                                        newCurrentLine.Length;
                // Body read before CurrentLine is overwritten, since the getter depends on the old
                // prefix.
                var bodyText = TextWithoutPreDefinitionCurrentLine;
                // Setting CurrentLine leaves the caret at the line end, so the saved position is
                // restored next.
                CurrentLine = newCurrentLine + bodyText;
                SelectionStart = newSelactionStart;
            }
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        /// <summary>
        /// Processes pressed string, returns true if operation succeeded, false if failed.
        /// </summary>
        public bool ProcessString(string predefinedText, string input)
        {
            // Same flow as ProcessChar, for a whole string.
            if (!AllowedToTypeOnCurrentPosition)
            {
                MoveCaretToBeginOfLine();
                tmpRtb.Text = Text;
                return false;
            }
            SelectedText = input;
            SelectionLength = input.Length;
            if (!PredefinedTextCurrentLine.Equals(predefinedText))
            {
                var newCurrentLine = predefinedText + PredefinedTextSuffix;
                var newSelactionStart = SelectionStart - PredefinedTextLengthCurrentLine +
                                        newCurrentLine.Length;
                var bodyText = TextWithoutPreDefinitionCurrentLine;
                CurrentLine = newCurrentLine + bodyText;
                SelectionStart = newSelactionStart;
            }
            // Leaves a bare caret after the call.
            SelectionLength = 0;
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        public bool ProcessEraseAllText(string predefinedText, out int linesRemoved)
        {
            // Refused from inside a prefix, with no lines removed.
            if (!AllowedToTypeOnCurrentPosition)
            {
                MoveCaretToBeginOfLine();
                tmpRtb.Text = Text;
                linesRemoved = 0;
                return false;
            }
            // The new single line is just the prefix, and the caret is placed right after it.
            var newCurrentLine = predefinedText + PredefinedTextSuffix;
            var newSelectionStart = newCurrentLine.Length;
            CurrentLine = newCurrentLine;

            SelectionStart = newSelectionStart;
            // The line index of the text end, taken after the current line is rewritten, is
            // reported as lines removed; three lines give index 2.
            var changedLinePosition = GetLineFromCharIndex(Text.Length);
            linesRemoved = Math.Abs(changedLinePosition);
            RedrawVirtualCaret();
            // Replaces the whole text, so only the new prefix line remains.
            Text = newCurrentLine;
            // Replacing Text puts the caret back at 0, inside the prefix.
            SelectionStart = newSelectionStart;
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        /// <summary>
        /// Processes backspace key, returns true if operation succeeded, false if failed.
        /// </summary>
        public bool ProcessBackspace(string predefinedText, out int linesRemoved)
        {
            linesRemoved = 0;
            // Nothing precedes a bare caret at index 0.
            if (SelectionStart == 0 && SelectionEnd == 0)
            {
                RedrawVirtualCaret();
                return false;
            }
            bool response;
            if (AllowedToBackspace)
            {
                if (SelectionStart == SelectionEnd)
                {
                    // Line index saved before the char is removed; if it changes, one line is
                    // counted as removed.
                    var previousLinePosition = ActiveLinePosition;
                    // Selects the char before the caret and replaces it with nothing.
                    SelectionStart--;
                    SelectionLength = 1;
                    SelectedText = string.Empty;
                    if (previousLinePosition != ActiveLinePosition)
                    {
                        linesRemoved = 1;
                    }
                }
                else
                {
                    var selectionStartLinePosition = ActiveLinePosition;
                    var selectionEndLinePosition = GetLineFromCharIndex(SelectionEnd);
                    if (selectionStartLinePosition == selectionEndLinePosition)
                    {
                        SelectedText = string.Empty;
                    }
                    else
                    {
                        SelectedText = string.Empty;
                        linesRemoved = Math.Abs(selectionEndLinePosition - selectionStartLinePosition);
                    }
                }
                response = true;
            }
            else
            {
                // A bare caret at a body start joins its line into the previous one; a selection
                // touching a prefix is refused.
                if (SelectionStart == SelectionEnd)
                {
                    
                    response = RemoveLineAndMoveTextUp(predefinedText);
                    if (response)
                    {
                        linesRemoved = 1;
                    }
                }
                else
                {
                    response = false;
                }
            }
            if (!response)
            {
                return false;
            }
            // After lines vanish the caret may be out of view, so the box scrolls to it.
            if (linesRemoved > 0)
            {
                ScrollToCaret();
            }
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        /// <summary>
        /// Processes delete key, returns true if operation succeeded, false if failed.
        /// </summary>
        public bool ProcessDelete(string predefinedText, out int linesRemoved)
        {
            linesRemoved = 0;
            // Nothing follows a bare caret at the end of the text.
            if (SelectionStart == TextLength && SelectionEnd == TextLength)
            {
                RedrawVirtualCaret();
                return false;
            }
            bool response;
            if (AllowedToDelete)
            {
                if (SelectionStart == SelectionEnd)
                {
                    var previousLinePosition = ActiveLinePosition;
                    // Selects the char after the caret and replaces it with nothing.
                    SelectionLength = 1;
                    SelectedText = string.Empty;
                    if (previousLinePosition != ActiveLinePosition)
                    {
                        linesRemoved = 1;
                    }
                }
                else
                {
                    var selectionStartLinePosition = ActiveLinePosition;
                    var selectionEndLinePosition = GetLineFromCharIndex(SelectionEnd);
                    if (selectionStartLinePosition == selectionEndLinePosition)
                    {
                        SelectedText = string.Empty;
                    }
                    else
                    {
                        SelectedText = string.Empty;
                        linesRemoved = Math.Abs(selectionEndLinePosition - selectionStartLinePosition);
                    }
                }
                response = true;
            }
            else
            {
                // A bare caret at the end of a line joins the next line into it; a selection
                // touching a prefix is refused.
                if (SelectionStart == SelectionEnd)
                {
                    // Jumps past the line break and the next line's prefix before the join.
                    SelectionStart += 1 + GetPredefinedTextLengthForLine(ActiveLinePosition + 1);
                    response = RemoveLineAndMoveTextUp(predefinedText);
                    if (response)
                    {
                        linesRemoved = 1;
                    }
                }
                else
                {
                    response = false;
                }
            }
            if (!response)
            {
                return false;
            }
            if (linesRemoved > 0)
            {
                ScrollToCaret();
            }
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

       
        public bool ProcessEraseWord(string predefinedText, out int linesRemoved)
        {
            linesRemoved = 0;
            // Refused when text is selected, at the text start, or with the caret inside a prefix.
            if (SelectionStart!=SelectionEnd)
            {
                return false;
            }
            if (SelectionStart == 0 && SelectionEnd == 0)
            {
                RedrawVirtualCaret();
                return false;
            }
            if (!AllowedToTypeOnCurrentPosition)
            {
                tmpRtb.Text = Text;
                return false;
            }
            bool response;
            var currentCharPosition = SelectionStart;
            int length = 1;
            // Steps back over whitespace first, including line breaks, down to the text start; at
            // least one char is always taken.
            while (currentCharPosition - length > 0 && Text[currentCharPosition - length].IsIn(WhitespaceCharacters))
            {
                length++;
            }
            // Then extends back over the run of non-whitespace before them, stopping at whitespace
            // or the text start. Example: "A: one two " with the caret at 11 takes the space, then
            // "two", so length 4 and start 7.
            while (currentCharPosition - length - 1 >= 0 &&
                   Text[currentCharPosition - length - 1].NotIn((WhitespaceCharacters)))
            {
                length++;
            }
            var tempStartPosition = SelectionStart - length;
            var lineIndex = GetLineFromCharIndex(tempStartPosition);
            var predefinedTextLength = GetPredefinedTextLengthForLine(lineIndex);
            var firstCharPositionInLine = GetFirstPositionInLine(lineIndex);
            // If the start would fall inside a prefix, on this line or an earlier one, the current
            // line is joined into the previous one instead of erasing. Example: "A: one" with the
            // caret at 3 reaches index 0, inside the prefix, so the join path is taken.
            if (tempStartPosition < firstCharPositionInLine + predefinedTextLength)
            {
                response = RemoveLineAndMoveTextUp(predefinedText);
                if (response)
                {
                    linesRemoved = 1;
                }
            }
            else
            {
                // Otherwise the word and the whitespace after it are erased; in the example above
                // "two " goes, leaving "A: one ".
                Select(tempStartPosition, length);
                SelectedText = "";
            }
            if (linesRemoved > 0)
            {
                ScrollToCaret();
            }
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        public bool ProcessLineBreak(string predefinedText)
        {
            // Refused with the caret in a prefix or when the selection spans lines.
            if (!AllowedToTypeOnCurrentPosition)
            {
                return false;
            }
            if (!(GetLineFromCharIndex(SelectionStart) == GetLineFromCharIndex(SelectionEnd)))
            {
                return false;
            }
            // Replaces a single-line selection with a line break and a full prefix, so the new
            // line starts with the given speaker and the caret lands after it. Example: speaker
            // "Ann" inserts "\nAnn: ", 6 chars.
            SelectedText = "\n" + predefinedText + PredefinedTextSuffix;
            ScrollToCaret();
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        public string GetTextWithoutPreDefinitionFromLine(int lineIndex)
        {
            // Throws for an index outside the lines when at least one line exists; with no lines,
            // index 0 gives an empty string.
            if ((Lines.Length - 1) >= 0 && (lineIndex < 0 || lineIndex > Lines.Length - 1))
            {
                throw new ArgumentException(LocalResource.ResourceManager.GetString("WrongLineIndexEx"), "lineIndex");
            }

            if (lineIndex == 0 && Lines.Length == 0)
            {
                return "";
            }
            var line = Lines[lineIndex];
            
            // The body starts after the first suffix; a line without it is returned whole.
            var index = line.IndexOf(PredefinedTextSuffix);
            index = (index < 0) ? 0 : index + PredefinedTextSuffix.Length;
            var result = line.Substring(index);
            return result;
        }

        public virtual bool ReplaceText(int startPosition, string newText, int lengthToReplace)
        {
            // Refused for a start outside 0 through TextLength or for a null or empty newText;
            // lengthToReplace is passed to Select unchecked.
            if (!(startPosition >= 0 && startPosition <= TextLength) || string.IsNullOrEmpty(newText))
            {
                return false;
            }
            Select(startPosition, lengthToReplace);
            SelectedText = newText;
            SelectionStart = startPosition + newText.Length;
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }

        /// <summary>
        /// You have to use speciall get command to get wrapped text.
        /// </summary>
        /// <returns></returns>
        public string[] GetWrappedLines()
        {
            // show control chars
            SendMessage(Handle, EM_FMTLINES, 1, IntPtr.Zero);
            // The length in characters now includes the soft breaks turned on above.
            int len = SendMessage(Handle, WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero).ToInt32();
            if (len > 0)
            {
                // One extra slot for the terminating null that WM_GETTEXT writes.
                var builder = new StringBuilder(len + 1);
                SendMessage(Handle, WM_GETTEXT, builder.Capacity, builder);
                // Soft and hard breaks both split, and RemoveEmptyEntries drops empty pieces, so
                // blank lines vanish and result indexes count display rows. Example: "ab\r\r\ncd"
                // gives ["ab", "cd"].
                return builder.ToString().Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            }
            return new string[0];
        }

        public string GetWrappedLine(int lineId)
        {
            var lines = GetWrappedLines();
            // Null when there are no rows or the index is past the last; a negative index throws
            // from the array access.
            if (!lines.Any())
            {
                return null;
            }
            if (lineId >= lines.Length)
            {
                return null;
            }
            var lineString = lines[lineId];
            return lineString;
        }

        public int GetFirstPositionForTypingInLine(int lineIndex)
        {
            if (lineIndex > 0 && lineIndex >= Lines.Length)
            {
                lineIndex = Lines.Length - 1;
            }
            var result = GetPredefinedTextLengthForLine(lineIndex) + GetFirstPositionInLine(lineIndex);
            return result;
        }

        /// <summary>
        /// Checks if there is space after last character, returns true if yes, false if no.
        /// </summary>
        public bool CheckIfRTBLastCharIsSpace()
        {
            // False with a selection or at index 0; otherwise only the char just before the caret
            // is examined, and only a plain space counts.
            if (SelectionStart != SelectionEnd || (SelectionStart == 0 && SelectionEnd == 0))
            {
                return false;
            }
            var currentCharPosition = SelectionStart;
            if (Text[currentCharPosition - 1] == ' ')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets word before current position.
        /// </summary>
        /// <returns>Returns word or empty string.</returns>
        public string GetWordBeforeCurrentPosition()
        {
            if (SelectionStart != SelectionEnd || (SelectionStart == 0 && SelectionEnd == 0))
            {
                return string.Empty;
            }
            // Speaker of the caret's line, used below to search earlier lines by the same speaker.
            var predefinedText = PredefinedTextCurrentLine;
            var currentCharPosition = SelectionStart;
            var length = 1;

            // Skips whitespace immediately before the caret, bounded by the caret's column.
            if (Text[currentCharPosition - 1].IsIn(WhitespaceCharacters))
            {
                while (ActiveColumnPosition - length >= 0 && Text[currentCharPosition - length].IsIn(WhitespaceCharacters))
                {
                    length++;
                }
            }

            // Line of the text before that whitespace run, looked up on the mirror.
            var lineIndex = tmpRtb.GetLineFromCharIndex(currentCharPosition - length - 1);
            var predefinedTextLength = GetPredefinedTextLengthForLine(lineIndex);
            var firstCharPositionInLine = GetFirstPositionInLine(lineIndex);

            // Still inside the body: extend back over non-whitespace and return the trimmed text
            // from there to the caret. Example: "A: one two" with the caret at 10 gives start 7
            // and "two".
            if (currentCharPosition - length - firstCharPositionInLine >= predefinedTextLength)
            {
                while (currentCharPosition - length - 1 >= 0 &&
                       Text[currentCharPosition - length - 1].NotIn(WhitespaceCharacters))
                {
                    length++;
                }
                var startPosition = SelectionStart - length;
                var result = Text.Substring(startPosition, length);
                return result.Trim();
            }
            // Otherwise walks back to the nearest earlier line with the same speaker, skipping
            // other speakers' lines, and returns its last word, or its whole body when its
            // trailing whitespace reaches back into the prefix; with no such line the result is an
            // empty string.
            while (lineIndex > 0)
            {
                lineIndex--;
                var currentLinePredefinedText = GetPredefinedTextForLine(lineIndex);
                if (!currentLinePredefinedText.Equals(predefinedText))
                {
                    continue;
                }
                currentCharPosition = GetLastPositionInLine(lineIndex);
                length = 1;
                if (Text[currentCharPosition - 1].IsIn(WhitespaceCharacters))
                {
                    while (Text[currentCharPosition - length].IsIn(WhitespaceCharacters))
                    {
                        length++;
                    }
                }
                predefinedTextLength = GetPredefinedTextLengthForLine(lineIndex);
                firstCharPositionInLine = GetFirstPositionInLine(lineIndex);
                if (currentCharPosition - length - predefinedTextLength >= firstCharPositionInLine)
                {
                    while (Text[currentCharPosition - length - 1].NotIn(WhitespaceCharacters))
                    {
                        length++;
                    }
                    var startPosition = currentCharPosition - length;
                    var result = Text.Substring(startPosition, length);
                    return result.Trim();
                }
                var resultToBreak = GetTextWithoutPreDefinitionFromLine(lineIndex);
                return resultToBreak;
            }
            return string.Empty;
        }

        public string GetWordBeforeSpecificPosition(int position)
        {
            var lineIndex = GetLineFromCharIndex(position);
            // The position is counted from the start of the line's body.
            var lineText = GetTextWithoutPreDefinitionFromLine(lineIndex).Substring(0, position - GetFirstPositionForTypingInLine(lineIndex));
            // The position must be at or after the line's body start, or Substring throws. Returns
            // the last space-separated token; Split yields at least one item, so an empty body
            // gives an empty string. Example: "A: one two" at position 9 takes "one tw" and
            // returns "tw".
            return lineText.Trim().Split(new[] {' '}).LastOrDefault();
        }

        /// <summary>
        /// Removes line, returns true if operation succeeded, false if failed.
        /// </summary>
        public bool ProcessCurrentLineRemoved(string predefinedText, out int linesRemoved)
        {
            linesRemoved = 0;
            // On the first line only the body is erased and the prefix stays; an empty body is
            // refused. The first line starts at 0, so the prefix length is also the body's
            // absolute start.
            if (ActiveLinePosition == 0)
            {
                if (string.IsNullOrEmpty(TextWithoutPreDefinitionCurrentLine))
                {
                    return false;
                }
                var lineLastPosition = GetLastPositionInLine(ActiveLinePosition);
                Select(PredefinedTextLengthCurrentLine, lineLastPosition - PredefinedTextLengthCurrentLine);
                return ProcessBackspace(predefinedText, out linesRemoved);
            }
            var lastPositionInLine = GetLastPositionInLine(ActiveLinePosition);
            var lastPositionInPreviousLine = GetLastPositionInLine(ActiveLinePosition - 1);
            Select(lastPositionInPreviousLine, lastPositionInLine - lastPositionInPreviousLine);
            return ProcessBackspace(predefinedText, out linesRemoved);
        }

        /// <summary>
        /// Rewrites the whole current line as just the given prefix and leaves a bare caret after
        /// it; no prefix checks are made.
        /// </summary>
        public void ProcessCurrentLineClearText(string predefinedText)
        {
            var firstPositionInLine = GetFirstPositionInLine(ActiveLinePosition);
            var lastPositionInLine = GetLastPositionInLine(ActiveLinePosition);
            Select(firstPositionInLine, lastPositionInLine - firstPositionInLine);
            var newCurrentLine = predefinedText + PredefinedTextSuffix;
            SelectedText = newCurrentLine;
            SelectionLength = 0;
            RedrawVirtualCaret();
        }
        #endregion

        #region Custom action helpers

        private bool RemoveLineAndMoveTextUp(string newPredefinedText)
        {
            // Joins only when there is text, the caret is not on the first line, and it is in the
            // body or at column 0; a caret inside a prefix past column 0 is refused.
            var response = (Text.Length > 0 && ActiveLinePosition > 0
                       && (ActiveColumnPosition >= PredefinedTextLengthCurrentLine ||
                           ActiveColumnPosition == 0));
            if (!response)
            {
                return false;
            }
            // Index of the line break that ends the previous line.
            var beginningLineCharIndex = SelectionStart - ActiveColumnPosition - 1;
            SelectionStart = beginningLineCharIndex;
            // With the caret now on the previous line, ActiveLinePosition + 1 is the line being
            // joined, and its break and prefix are removed. Example: "A: hi\nB: yo" selects (5, 4)
            // and leaves "A: hiyo".
            Select(SelectionStart, GetPredefinedTextLengthForLine(ActiveLinePosition + 1) + 1);
            SelectedText = string.Empty;
            SelectionLength = 0;
            // The merged line takes the speaker passed in; an empty one leaves the old speaker.
            PredefinedTextCurrentLine = newPredefinedText;
            // Caret returned to the join point.
            SelectionStart = beginningLineCharIndex;
            RedrawVirtualCaret();
            tmpRtb.Text = Text;
            return true;
        }


        private int GetFirstPositionInLine(int lineIndex)
        {
            if (lineIndex > 0 && lineIndex >= Lines.Length)
            {
                lineIndex = Lines.Length - 1;
            }
            var charPosition = 0;
            for (var i = 0; i < lineIndex; i++)
            {
                charPosition += Lines[i].Length;
                charPosition++;
            }
            return charPosition;
        }

        internal int GetLastPositionInLine(int linePosition)
        {
            var endLinePosition = Lines.Take(linePosition + 1).Sum(x => x.Length) + linePosition;
            return endLinePosition;
        }

        /// <summary>
        /// Same rule as PredefinedTextLengthCurrentLine for any line, with a high index clamped to
        /// the last line.
        /// </summary>
        private int GetPredefinedTextLengthForLine(int lineIndex)
        {
            if (lineIndex > 0 && lineIndex >= Lines.Length)
            {
                lineIndex = Lines.Length - 1;
            }
            var predefinedTextLength = Lines[lineIndex].IndexOf(PredefinedTextSuffix);
            return predefinedTextLength < 0 ? 0 : predefinedTextLength + PredefinedTextSuffix.Length;
        }

        /// <summary>
        /// Gets line predefined text (speaker).
        /// </summary>
        private string GetPredefinedTextForLine(int lineIndex)
        {
            if (lineIndex > 0 && lineIndex >= Lines.Length)
            {
                lineIndex = Lines.Length - 1;
            }
            // Empty when the line has no prefix; otherwise the text before the suffix.
            var length = GetPredefinedTextLengthForLine(lineIndex);
            if (length == 0)
            {
                return string.Empty;
            }
            var predefinedText = Lines[lineIndex].Substring(0, length - PredefinedTextSuffix.Length);
            return predefinedText;
        }

        #endregion

        #region Virtual caret

        #region Backing fields for virtual caret

        /// <summary>
        /// Pixel height of the drawn caret, from settings.
        /// </summary>
        private int _caretHeight;
        /// <summary>
        /// Blink phase toggled on each tick: true draws the caret, false erases it.
        /// </summary>
        private bool _privateShowCaret;
        /// <summary>
        /// Client pixel point where the caret line starts; set by PrepareVirtualCaret and read by
        /// drawing and erasing, so erasing must happen before it moves.
        /// </summary>
        private Point _caretPosition;
        /// <summary>
        /// Word separators for erase-word and word lookup; '\r' is not among them.
        /// </summary>
        private static readonly char[] WhitespaceCharacters = new[] { ' ', '\n', '\t' };

        #endregion Backing fields for virtual caret

        #region New actions

        protected override void InitLayout()
        {
            // The caret position is computed and the blink timer started before the base layout.
            PrepareVirtualCaret();
            base.InitLayout();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Blinking runs only while the control is visible.
            _timerCaret.Enabled = Visible;
        }

        protected override void DestroyHandle()
        {
            // The timer is stopped before the handle goes, since ticks draw on the window handle.
            _timerCaret.Stop();
            base.DestroyHandle();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Erases the drawn caret, recomputes its spot and restarts the timer, so the caret
            // keeps blinking after focus leaves.
            HideVirtualCaret();
            PrepareVirtualCaret();
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Stops blinking and erases the drawn caret; the next RedrawVirtualCaret starts it
            // again.
            _timerCaret.Stop();
            HideVirtualCaret();

            base.OnGotFocus(e);
        }

        #endregion New actions

        #region Custom action: caret drawing

        protected void PrepareVirtualCaret()
        {
            // Pixel point of the caret char; negative coordinates fall back to (1, 0).
            Point p = GetPositionFromCharIndex(SelectionStart);

            if (p.X < 0 || p.Y < 0)
            {
                p.X = 1;
                p.Y = 0;
            }

            // Shifted 2 pixels right when a border is drawn.
            if (BorderStyle != BorderStyle.None)
                p.X += 2;

            _caretPosition = p;
            _timerCaret.Start();

        }

        public void RedrawVirtualCaret()
        {
            // Order matters: stop the timer so no tick draws at the old spot, erase there, then
            // compute the new spot and restart.
            _timerCaret.Stop();
            HideVirtualCaret();
            PrepareVirtualCaret();
            ShowCaret(Handle);
        }

        private void TimerCaretTick(object obj, EventArgs e)
        {
            // Draws or erases by the current phase, then flips it, so the caret is on for one
            // interval and off for the next.
            if (_privateShowCaret)
            {
                ShowVirtualCaret();
            }
            else
            {
                HideVirtualCaret();
            }

            _privateShowCaret = !_privateShowCaret;
        }

        private void ShowVirtualCaret()
        {
            Color color = BackColor;
            // Draws directly on the window rather than in OnPaint, so any repaint of that area
            // erases the line.
            using (Graphics g = Graphics.FromHwnd(Handle))
            {
                Color foreColor = Color.White;
                if (!_privateShowCaret)
                {
                    foreColor = BackColor;
                }

                using (Pen p = new Pen(foreColor, CARET_WIDTH))
                {
                    // Vertical line from the caret point down by the caret height.
                    g.DrawLine(p, _caretPosition, new Point(_caretPosition.X, _caretPosition.Y + _caretHeight));
                }
            }
        }

        internal void HideVirtualCaret()
        {
            // Invalidates a strip CARET_WIDTH wide and 2 pixels taller than the caret so the
            // repaint covers the drawn line. Example: height 18 clears 1 by 20.
            var cursorArea = new Rectangle(_caretPosition, new Size(CARET_WIDTH, _caretHeight + 2));
            Invalidate(cursorArea);
        }

        #endregion Custom action: caret drawing

        #endregion Virtual caret

        #region Public actions for caret moving

        /// <summary>
        /// The four arrow keys.
        /// </summary>
        public static readonly List<Keys> SpecialCommandKeys = new List<Keys>()
        {
            Keys.Up,
            Keys.Down,
            Keys.Left,
            Keys.Right
        };

        public virtual bool MoveCaret(MoveCaretEnum direction)
        {
            // A caret move starts from a bare caret, never from a selection left behind by an edit.
            SelectionLength = 0;
            bool succeededMoveCaret;
            switch (direction)
            {
                case MoveCaretEnum.Left:
                    succeededMoveCaret = MoveCaretLeft();
                    break;
                case MoveCaretEnum.Right:
                    succeededMoveCaret = MoveCaretRight();
                    break;
                case MoveCaretEnum.Up:
                    succeededMoveCaret = MoveCaretUp();
                    break;
                case MoveCaretEnum.Down:
                    succeededMoveCaret = MoveCaretDown();
                    break;
                case MoveCaretEnum.TextBegin:
                    succeededMoveCaret = MoveCaretToBeginning();
                    break;
                case MoveCaretEnum.TextEnd:
                    succeededMoveCaret = MoveCaretToEnd();
                    break;
                case MoveCaretEnum.LineBegin:
                    succeededMoveCaret = MoveCaretToBeginOfLine();
                    break;
                case MoveCaretEnum.LineEnd:
                    succeededMoveCaret = MoveCaretToEndOfLine();
                    break;
                default:
                    // Any value outside the listed cases throws with a localized message.
                    throw new Exception(LocalResource.ResourceManager.GetString("UnsupportedCaretMoveEx"));
            }
            // Only a move that changed the caret redraws it.
            if (succeededMoveCaret)
            {
                RedrawVirtualCaret();
            }
            return succeededMoveCaret;
        }

        #endregion

        #region Subactions for MoveCaret action

        protected virtual bool MoveCaretLeft()
        {
            // No move from index 0.
            if (SelectionStart == 0)
            {
                return false;
            }

            var lastSelectionStart = SelectionStart;
            SelectionStart--;

            // Stepping into a prefix: on the first line the caret is pushed back to the body
            // start, so moving left from there does nothing; on other lines it jumps to the end of
            // the previous line. Example: in "A: x\nB: yz" from 8 it steps to 7 at column 2, then
            // 7 - 2 - 1 = 4.
            if (!AllowedToTypeOnCurrentPosition)
            {
                if (ActiveLinePosition == 0)
                {
                    MoveCaretToFirstPositionAllowedForTyping();
                }
                else
                {
                    SelectionStart = SelectionStart - ActiveColumnPosition - 1;
                }
            }
            return lastSelectionStart != SelectionStart;
        }

        protected virtual bool MoveCaretRight()
        {
            if (SelectionStart == TextLength)
            {
                return false;
            }

            // Steps forward, then skips any prefix it lands in. Example: from 4 in "A: x\nB: yz"
            // it reaches 5, column 0, and moves to 8.
            SelectionStart++;
            MoveCaretToFirstPositionAllowedForTyping();
            return true;
        }

        protected virtual bool MoveCaretUp()
        {
            if (Lines.Length == 0 || SelectionStart == 0)
            {
                return false;
            }
            var lastSelectionStart = SelectionStart;
            // On the first line the caret goes to index 0 and then to the first body start.
            if (SelectionStart < Lines[0].Length || ActiveLinePosition == 0)
            {
                SelectionStart = 0;
                MoveCaretToFirstPositionAllowedForTyping();
                return lastSelectionStart != SelectionStart;
            }
            // Otherwise the same column on the previous line, clamped to its length, then out of
            // its prefix. Example: the caret at 10, column 5, with a 4-char previous line lands at
            // 0 + 4 = 4.
            var previousLinePosition = GetFirstPositionInLine(ActiveLinePosition - 1);
            if (ActiveColumnPosition < Lines[ActiveLinePosition - 1].Length)
            {
                previousLinePosition += ActiveColumnPosition;
            }
            else
            {
                previousLinePosition += Lines[ActiveLinePosition - 1].Length;
            }
            SelectionStart = previousLinePosition;
            MoveCaretToFirstPositionAllowedForTyping();
            return lastSelectionStart != SelectionStart;
        }

        protected virtual bool MoveCaretDown()
        {
            if (SelectionStart == TextLength)
            {
                return false;
            }
            // On the last line the caret goes to the text end.
            if (SelectionStart >= GetFirstPositionInLine(Lines.Length - 1))
            {
                SelectionStart = TextLength;
                return true;
            }
            var lastSelectionStart = SelectionStart;
            // Otherwise the same column on the next line, clamped to its length, then out of its
            // prefix.
            var nextLinePosition = GetFirstPositionInLine(ActiveLinePosition + 1);
            if (ActiveColumnPosition < Lines[ActiveLinePosition + 1].Length)
            {
                nextLinePosition += ActiveColumnPosition;
            }
            else
            {
                nextLinePosition += Lines[ActiveLinePosition + 1].Length;
            }
            SelectionStart = nextLinePosition;
            MoveCaretToFirstPositionAllowedForTyping();
            return lastSelectionStart != SelectionStart;
        }

        protected virtual bool MoveCaretToBeginning()
        {
            if (SelectionStart == 0)
            {
                return false;
            }
            var lastSelectionStart = SelectionStart;
            // Index 0, then the first line's body start.
            SelectionStart = 0;
            MoveCaretToFirstPositionAllowedForTyping();
            return lastSelectionStart != SelectionStart;
        }

        protected virtual bool MoveCaretToEnd()
        {
            if (SelectionStart == TextLength)
            {
                return false;
            }
            var lastSelectionStart = SelectionStart;
            SelectionStart = TextLength;
            return lastSelectionStart != SelectionStart;
        }

        protected virtual bool MoveCaretToFirstPositionAllowedForTyping()
        {
            var lastSelectionStart = SelectionStart;
            if (!AllowedToTypeOnCurrentPosition)
            {
                // Jumps forward by the rest of the prefix: position plus prefix length minus
                // column. Example: column 1 of a 3-char prefix at index 6 moves to 8; Select also
                // clears any selection.
                SelectionStart = SelectionStart + PredefinedTextLengthCurrentLine - ActiveColumnPosition;
                Select(SelectionStart, 0);
            }
            return lastSelectionStart != SelectionStart;
        }

        protected virtual bool MoveCaretToBeginOfLine()
        {
            // Line start plus prefix length, the body start; false when the caret is already
            // there.
            var currentLineFirstCharIndex = GetFirstPositionInLine(ActiveLinePosition);
            var position = currentLineFirstCharIndex + PredefinedTextLengthCurrentLine;
            if (SelectionStart == position)
            {
                return false;
            }
            SelectionStart = position;
            return true;
        }

        internal virtual bool MoveCaretToEndOfLine()
        {
            // End index of the line from GetLastPositionInLine; false when the caret is already
            // there.
            var lineLastPosition = GetLastPositionInLine(ActiveLinePosition);
            if (SelectionStart == lineLastPosition)
            {
                return false;
            }
            SelectionStart = lineLastPosition;
            return true;
        }

        #endregion
    }
}
