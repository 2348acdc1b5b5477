using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The caption window on the second screen of the two-screen display, opened and closed from
    /// F7's Monitors grid and framed from F8, as the navigator joins their controllers; the first
    /// stand-in keyboard types the captions.
    /// </summary>
    public class SecondScreenTests
    {
        [Fact]
        public void SecondaryOpensTheCaptionWindowThatFollowsCaptionsAndTheFrameAndUnusedClosesIt()
        {
            var second = SecondScreen();
            var type = second.ScreenType;
            var settings = Workspace.Context.Model.Settings.SessionSettings;
            var frame = (settings.SecondaryScreenFrameWidth, settings.SecondaryScreenFrameLocationX);
            Form window = null;
            try
            {
                FindKeyboards();
                NewLine();
                Type("before ");
                OpenSetup();
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Secondary";
                window = Application.OpenForms.Cast<Form>().Single(x => x.Name == second.Name);
                var captions = Controls(window).OfType<RichTextBox>().Single();
                Assert.True(window.Visible);
                Assert.Contains("before", captions.Text);

                Type("after ");
                Pump(300);
                Assert.Contains("before after", captions.Text);

                Press(Keys.F8);
                Slide("trackBarHSize", 40);
                Slide("trackBarHPosition", 10);
                Assert.Equal((window.Width * 6 / 10, window.Width / 10), (captions.Parent.Width, captions.Parent.Left));

                OpenSetup();
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Unused";
                Assert.True(window.IsDisposed);
            }
            finally
            {
                window?.Dispose();
                second.ScreenType = type;
                (settings.SecondaryScreenFrameWidth, settings.SecondaryScreenFrameLocationX) = frame;
                Workspace.Context.Model.Save();
                Press(Keys.F1);
            }
        }
    }
}
