using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BeltaFen.Desktop.Views.Setup.Navigation;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The caption window on the second screen of the two-screen display, opened and closed from
    /// F7's Monitors grid and framed from F8, in English and in Norwegian, as the navigator joins
    /// their controllers; the first stand-in keyboard types the captions.
    /// </summary>
    public class SecondScreenTests
    {
        [Fact]
        public void TheSecondScreensRowsPointAtTheirSessionLines()
        {
            FindKeyboards();
            NewLine();
            Type("row");
            var session = Workspace.Context.Session.SessionLocal.Items;
            // Typed keys reach the session only once the window has handled their messages, so
            // Pump waits up to five seconds for the line.
            Pump(0, () => session.Any(x => x.Text == "row"));
            OpenSetup();

            var rows = ((SetupNavigationView)Screen()).Model.SecondScreenLines;
            // Comparing the distinct, sorted line ids checks that both sides name the same lines,
            // whatever the number or order of rows for each line.
            Assert.Equal(session.Select(x => x.LineId).Distinct().OrderBy(x => x), rows.Select(x => x.LineId).Distinct().OrderBy(x => x));
            Press(Keys.F1);
        }

        [Theory]
        [InlineData("en", "Secondary", "Unused")]
        [InlineData("no", "Sekundærs", "Ubrukt")]
        public void SecondaryOpensTheCaptionWindowThatFollowsCaptionsAndTheFrameAndUnusedClosesIt(string language, string secondary, string unused)
        {
            // SecondScreen takes the first screen that isn't primary, so this test needs two
            // screens.
            var second = SecondScreen();
            var type = second.ScreenType;
            var culture = Thread.CurrentThread.CurrentUICulture;
            var settings = Workspace.Context.Model.Settings.SessionSettings;
            var frame = (settings.SecondaryScreenFrameWidth, settings.SecondaryScreenFrameLocationX);
            Form window = null;
            try
            {
                FindKeyboards();
                NewLine();
                Type("before ");
                // The culture is set after typing but before OpenSetup, so the setup screen is
                // built in that language and the grid takes the localized label.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                OpenSetup();
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = secondary;
                // The caption window is found among the open forms by the screen's Name; Single
                // fails if none or several are open.
                window = Application.OpenForms.Cast<Form>().Single(x => x.Name == second.Name);
                var captions = Controls(window).OfType<RichTextBox>().Single();
                Assert.True(window.Visible);
                Assert.Contains("before", captions.Text);

                Type("after ");
                Pump(0, () => captions.Text.Contains("before after"));
                Assert.Contains("before after", captions.Text);

                // A new line's first text comes before the window shows it, after a line written in place.
                NewLine();
                Pump(300);
                Type("follow me");
                NewLine();
                Type("last words");
                Pump(0, () => captions.Text.EndsWith("follow me\nlast words\n"));
                Assert.EndsWith("follow me\nlast words\n", captions.Text);

                // A line shown in the window and then joined to the one before it goes from it.
                NewLine();
                Type("gone");
                Pump(0, () => captions.Text.Contains("last words\ngone"));
                // Home then Backspace at the start of "gone" joins it to "last words".
                Tap(Keys.Home);
                Tap(Keys.Back);
                Pump(0, () => captions.Text.EndsWith("last wordsgone\n"));
                Assert.EndsWith("follow me\nlast wordsgone\n", captions.Text);

                Press(Keys.F8);
                Slide("trackBarHSize", 40);
                Slide("trackBarHPosition", 10);
                // For bars at 40 and 10, the frame is expected to be six tenths of the window wide
                // with a tenth to its left; for example, a 1000-pixel window gives a 600-pixel
                // frame at 100.
                Assert.Equal((window.Width * 6 / 10, window.Width / 10), (captions.Parent.Width, captions.Parent.Left));

                OpenSetup();
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = unused;
                // Choosing Unused disposes of the window rather than hiding it.
                Assert.True(window.IsDisposed);
            }
            finally
            {
                // The window is still disposed here if an assertion failed before Unused closed
                // it.
                window?.Dispose();
                Thread.CurrentThread.CurrentUICulture = culture;
                second.ScreenType = type;
                (settings.SecondaryScreenFrameWidth, settings.SecondaryScreenFrameLocationX) = frame;
                Workspace.Context.Model.Save();
                Press(Keys.F1);
            }
        }
    }
}
