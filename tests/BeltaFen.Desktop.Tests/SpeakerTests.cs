/*
 * Drives the Speakers screen through the Ui helpers and checks results on
 * Workspace.Context.Session. Tests add speakers under the prefixes S2, S3 and S4, and in finally
 * MarkDeleted sets their Ordinal to null. A speaker with a non-null Ordinal counts as being on the
 * list, and a null Ordinal counts as deleted. Add goes through the create screen; when a name is
 * refused, SpeakerAddView stays open and the test cancels it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Views.Speaker.Add;
using BeltaFen.Desktop.Views.Speaker.Details;
using BeltaFen.Desktop.Views.Speaker.Navigation;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The Speakers screen (F5) in the shown main window, used through its buttons and check boxes
    /// as the navigator joins its controllers. Speakers a test adds are marked deleted at its end.
    /// </summary>
    public class SpeakerTests
    {
        /// <summary>
        /// Toggles the three check boxes and follows the session flags into the caption areas,
        /// including one scrolled past its first screen.
        /// </summary>
        [Fact]
        public void CheckBoxesChangeTheSessionAndTheCaptionAreas()
        {
            var session = Workspace.Context.Session;
            var before = new[] { session.ShowSpeakerName, session.ShowSpeakerNameForCaptioners, session.ShowForegroundColor };
            Press(Keys.F5);
            // The first message lets the keyboards be found, which puts their captioner online.
            var m = new Message();
            // FilterMessage with an empty message runs the application's message filters once.
            Application.FilterMessage(ref m);
            Pump(0, () => Workspace.Context.Model.Captioners.Items.Any(x => x.OnlineStatus == OnlineStatusType.Online));
            var boxes = new[] { "cbShowSpeakerName", "cbShowSpeakerNameForCaptioners", "cbShowForegroundColor" }.Select(x => Find<CheckBox>(x)).ToArray();
            try
            {
                Assert.Equal(before, boxes.Select(x => x.Checked));
                foreach (var box in boxes)
                    box.Checked = !box.Checked;
                Assert.Equal(before.Select(x => !x), new[] { session.ShowSpeakerName, session.ShowSpeakerNameForCaptioners, session.ShowForegroundColor });

                // The caption areas open in 100 ms batches; once open, they follow the toggle at once.
                Pump(0, () => Areas().Length > 0);
                Assert.NotEmpty(Areas());
                // An area scrolled past its first screen follows it too.
                for (int i = 0; i < 30; i++)
                    NewLine();
                boxes[1].Checked = !boxes[1].Checked;
                // The suffix is ": " while names are shown to captioners and empty otherwise, for
                // every area, including the scrolled one.
                Assert.All(Areas(), x => Assert.Equal(session.ShowSpeakerNameForCaptioners ? ": " : "", x.PredefinedTextSuffix));
                Type("x");
                // Typing after the toggle lands on the current line apart from the predefined
                // text.
                Assert.Equal("x", Area().TextWithoutPreDefinitionCurrentLine);
            }
            finally
            {
                // Setting each box back also sets the session flags back, as the toggling above
                // showed.
                for (int i = 0; i < boxes.Length; i++)
                    boxes[i].Checked = before[i];
            }
        }

        [Fact]
        public void AddRefusesAnEmptyOrTakenNameAndATenthSpeaker()
        {
            var speakers = Workspace.Context.Session.Speakers;
            Press(Keys.F5);
            try
            {
                Add("");
                Assert.IsType<SpeakerAddView>(Screen());
                Click("cancelButton");

                Add("S2 Anne");
                Assert.IsType<SpeakerNavigationView>(Screen());
                // A speaker on the list gets an Ordinal.
                Assert.NotNull(speakers.Items.Single(x => x.Name == "S2 Anne").Ordinal);

                Add("S2 Anne");
                Assert.IsType<SpeakerAddView>(Screen());
                Click("cancelButton");

                // Starts from the speakers already on the list, so only enough are added to reach
                // nine, whatever earlier tests left.
                for (int i = speakers.Items.Count(x => x.Ordinal != null); i < 9; i++)
                    Add("S2 " + i);
                // The tenth brings a box, answered OK, and the speaker is not created.
                Answer(() => Add("S2 tenth"), DialogResult.OK);
                Assert.IsType<SpeakerNavigationView>(Screen());
                Assert.Equal(9, speakers.Items.Count(x => x.Ordinal != null));
                Assert.DoesNotContain(speakers.Items, x => x.Name == "S2 tenth");
            }
            finally
            {
                MarkDeleted("S2 ");
            }
        }

        [Fact]
        public void DetailsChangeTheNameAndColourAndRefuseAnotherSpeakersName()
        {
            var speakers = Workspace.Context.Session.Speakers;
            Press(Keys.F5);
            try
            {
                Add("S3 Bob");
                Add("S3 Eve");

                Open("S3 Bob");
                // Renaming Bob to Eve's name is refused and the details screen stays.
                Type("defaultTextBox", "S3 Eve");
                Click("updateButton");
                Assert.IsType<SpeakerDetailsView>(Screen());

                // The colour is set on the view's model directly before the update.
                Type("defaultTextBox", "S3 Rob");
                ((SpeakerDetailsView)Screen()).Model.Color = System.Drawing.Color.Red;
                Click("updateButton");

                Assert.IsType<SpeakerNavigationView>(Screen());
                var speaker = speakers.Items.Single(x => x.Name == "S3 Rob");
                Assert.Equal(System.Drawing.Color.Red, speaker.Color);
                Assert.DoesNotContain(speakers.Items, x => x.Name == "S3 Bob");
            }
            finally
            {
                MarkDeleted("S3 ");
            }
        }

        [Fact]
        public void DeleteAsksFirstThenTakesTheSpeakerOffTheList()
        {
            var session = Workspace.Context.Session;
            int? deleted = null;
            // Records the id the session reports; the handler is removed in finally so later tests
            // don't run it.
            EventHandler<SpeakerDeletedEventArgs> handler = (sender, e) => deleted = e.DeletedSpeakerId;
            session.SpeakerMarkedAsDeleted += handler;
            Press(Keys.F5);
            try
            {
                Add("S4 Ida");
                var speaker = session.Speakers.Items.Single(x => x.Name == "S4 Ida");

                Open("S4 Ida");
                // Answering No keeps the speaker and the details screen.
                Answer(() => Click("deleteButton"), DialogResult.No);
                Assert.IsType<SpeakerDetailsView>(Screen());

                Answer(() => Click("deleteButton"), DialogResult.Yes);
                // Delete only sets Ordinal to null, raises SpeakerMarkedAsDeleted with the
                // speaker's id and drops its button.
                Assert.Null(speaker.Ordinal);
                Assert.Equal(speaker.Id, deleted);
                Assert.DoesNotContain(Find<Control>("speakerButtonList").Controls.Cast<Control>(), x => x.Text == "S4 Ida");
            }
            finally
            {
                session.SpeakerMarkedAsDeleted -= handler;
                MarkDeleted("S4 ");
            }
        }

        private static void Add(string name)
        {
            Click("btnCreateSpeaker");
            Type("defaultTextBox", name);
            Click("createButton");
        }

        /// <summary>
        /// Leaves the speakers in Items but sets Ordinal to null, the same state a delete leaves.
        /// </summary>
        private static void MarkDeleted(string prefix)
        {
            foreach (var speaker in Workspace.Context.Session.Speakers.Items.Where(x => x.Name.StartsWith(prefix)))
                speaker.Ordinal = null;
        }
    }
}
