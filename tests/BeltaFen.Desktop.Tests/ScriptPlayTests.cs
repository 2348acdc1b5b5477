/*
 * Plays a script through the keyboard and tests the preview's scroll helper. The first test adds a
 * script with shortcode "op" and types the shortcode plus a space to enter script mode. It steps
 * by word and line with the arrows, comparing the area's line with the preview's selection, then
 * pauses, resumes and cancels, and removes the script. The second test sets a rich text box's
 * scroll position directly and checks where ScrollToTheMiddle leaves it.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.External;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Script.Preview;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// Keys go in as the window's key messages through the application's message filters, as in
    /// KeyboardTests; the first stand-in keyboard types.
    /// </summary>
    public class ScriptPlayTests
    {
        [Fact]
        public void ShortcodeAndSpacePlayTheScriptIntoTheAreaWithItsPreviewUntilEnd()
        {
            var controller = Workspace.Context.MainController;
            FindKeyboards();
            var keyboard = controller.Model.Keyboards.Items[0];
            var script = controller.Model.Scripts.Add(new ScriptDomainModel { Id = 90, Name = "Opening", Shortcode = "op" });
            script.Lines.Add(new ScriptLineDomainModel { Id = 1, Name = "1", Text = "Hi all." });
            script.Lines.Add(new ScriptLineDomainModel { Id = 2, Name = "2", Text = "We begin now." });

            // Ctrl+End and Return start on a fresh line at the end of the text.
            Tap(Keys.End, Keys.ControlKey);
            Tap(Keys.Return);
            Type("op ");
            Assert.Equal(KeyBindingModeType.ScriptCaptioner, keyboard.KeyboardModeType);
            var preview = Controls(controller.View).OfType<ScriptPreviewView>().Single(x => x.Visible);
            var previewText = Controls(preview).OfType<RichTextBox>().Single();

            // Right plays one word, Down moves to the next script line, and two more Rights play
            // "We begin ". The preview's selection must end at that same point across both lines.
            Tap(Keys.Right);
            Tap(Keys.Down);
            Tap(Keys.Right);
            Tap(Keys.Right);
            Assert.Equal("We begin ", Area().TextWithoutPreDefinitionCurrentLine);
            Assert.Equal("Hi all.\nWe begin ", previewText.Text.Substring(0, previewText.SelectionStart));

            // Left takes back one word, and Up returns to the whole first line.
            Tap(Keys.Left);
            Assert.Equal("We ", Area().TextWithoutPreDefinitionCurrentLine);
            Tap(Keys.Up);
            Assert.Equal("Hi all.", Area().TextWithoutPreDefinitionCurrentLine);

            // Back pauses into Captioner mode, Alt+Back resumes, and End cancels and hides the
            // preview.
            Tap(Keys.Back);
            Assert.Equal(KeyBindingModeType.Captioner, keyboard.KeyboardModeType);
            Assert.Contains("\"paused\"", LastNotification());
            Tap(Keys.Back, Keys.Menu);
            Assert.Contains("\"resumed\"", LastNotification());
            Tap(Keys.End);
            Assert.Contains("\"canceled\"", LastNotification());
            Assert.Equal(KeyBindingModeType.Captioner, keyboard.KeyboardModeType);
            Assert.False(preview.Visible);
            controller.Model.Scripts.Remove(script.Name);
        }

        [Fact]
        public void PreviewScrollsALineBelowHalfAPageToTheMiddle()
        {
            using var box = new RichTextBox();
            // The scrollbar gets maximum 1000, page 100 and position 10. cbSize must hold the
            // struct's own size.
            var info = new CustomScroll.SCROLLINFO { fMask = 0x17, nMax = 1000, nPage = 100, nPos = 10 };
            info.cbSize = (uint)Marshal.SizeOf(info);
            User32.SetScrollInfo(box.Handle, 1, ref info, true);

            CustomScroll.ScrollToTheMiddle(box.Handle, 80);

            User32.GetScrollInfo(box.Handle, 1, ref info);
            // The expected 40 equals the starting position 10 plus 80, less half of the 100-unit
            // page.
            Assert.Equal(40, info.nPos);
        }
    }
}
