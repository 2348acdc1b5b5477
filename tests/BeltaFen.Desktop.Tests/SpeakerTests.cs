using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.Speaker.Add;
using BeltaFen.Desktop.Views.Speaker.Details;
using BeltaFen.Desktop.Views.Speaker.Navigation;
using Xunit;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The Speakers screen (F5) in the shown main window, used through its buttons and check boxes
    /// as the navigator joins its controllers. Speakers a test adds are marked deleted at its end.
    /// </summary>
    public class SpeakerTests
    {
        [Fact]
        public void CheckBoxesChangeTheSessionAndTheCaptionAreas()
        {
            var session = Workspace.Context.Session;
            var before = new[] { session.ShowSpeakerName, session.ShowSpeakerNameForCaptioners, session.ShowForegroundColor };
            Press(Keys.F5);
            // The first message lets the keyboards be found, which puts their captioner online.
            var m = new Message();
            Application.FilterMessage(ref m);
            Pump(() => Workspace.Context.Model.Captioners.Items.Any(x => x.OnlineStatus == OnlineStatusType.Online));
            var boxes = new[] { "cbShowSpeakerName", "cbShowSpeakerNameForCaptioners", "cbShowForegroundColor" }.Select(x => (CheckBox)Find(x)).ToArray();
            try
            {
                Assert.Equal(before, boxes.Select(x => x.Checked));
                foreach (var box in boxes)
                    box.Checked = !box.Checked;
                Assert.Equal(before.Select(x => !x), new[] { session.ShowSpeakerName, session.ShowSpeakerNameForCaptioners, session.ShowForegroundColor });

                // The caption areas open in 100 ms batches; once open, they follow the toggle at once.
                Pump(() => Areas().Length > 0);
                Assert.NotEmpty(Areas());
                boxes[1].Checked = !boxes[1].Checked;
                Assert.All(Areas(), x => Assert.Equal(session.ShowSpeakerNameForCaptioners ? ": " : "", x.PredefinedTextSuffix));
            }
            finally
            {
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
                Assert.NotNull(speakers.Items.Single(x => x.Name == "S2 Anne").Ordinal);

                Add("S2 Anne");
                Assert.IsType<SpeakerAddView>(Screen());
                Click("cancelButton");

                for (int i = speakers.Items.Count(x => x.Ordinal != null); i < 9; i++)
                    Add("S2 " + i);
                Answer(DialogResult.OK, () => Add("S2 tenth"));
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

                Show("S3 Bob");
                Type("S3 Eve");
                Click("updateButton");
                Assert.IsType<SpeakerDetailsView>(Screen());

                Type("S3 Rob");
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
            EventHandler<SpeakerDeletedEventArgs> handler = (sender, e) => deleted = e.DeletedSpeakerId;
            session.SpeakerMarkedAsDeleted += handler;
            Press(Keys.F5);
            try
            {
                Add("S4 Ida");
                var speaker = session.Speakers.Items.Single(x => x.Name == "S4 Ida");

                Show("S4 Ida");
                Answer(DialogResult.No, () => Click("deleteButton"));
                Assert.IsType<SpeakerDetailsView>(Screen());

                Answer(DialogResult.Yes, () => Click("deleteButton"));
                Assert.Null(speaker.Ordinal);
                Assert.Equal(speaker.Id, deleted);
                Assert.DoesNotContain(Find("speakerButtonList").Controls.Cast<Control>(), x => x.Text == "S4 Ida");
            }
            finally
            {
                session.SpeakerMarkedAsDeleted -= handler;
                MarkDeleted("S4 ");
            }
        }

        private static Control Left()
        {
            var view = Workspace.Context.MainController.View;
            if (!view.Visible)
            {
                view.Show();
                Application.DoEvents();
            }
            return view.Areas[ViewAreaTypes.Left];
        }

        private static Control Screen() => Left().Controls.Cast<Control>().Single();

        private static Control Find(string name) => Screen().Controls.Find(name, true).Single();

        /// <summary>
        /// Focus moves to the button first, as with a mouse click, so the text box's binding
        /// writes its text to the model.
        /// </summary>
        private static void Click(string name)
        {
            var button = (Button)Find(name);
            button.Focus();
            button.PerformClick();
        }

        private static void Type(string text)
        {
            var box = Find("defaultTextBox");
            box.Focus();
            box.Text = text;
        }

        private static void Press(Keys key) =>
            Workspace.Context.Navigator.ProcessCommand(null, new CommandEventArgs { KeyboardShortcut = new KeyboardShortcut { KeyCode = key } });

        private static void Add(string name)
        {
            Click("btnCreateSpeaker");
            Type(name);
            Click("createButton");
        }

        private static void Show(string name) =>
            ((Button)Find("speakerButtonList").Controls.Cast<Control>().Single(x => x.Text == name)).PerformClick();

        /// <summary>
        /// Answers the message box that the action opens, as its user would.
        /// </summary>
        private static void Answer(DialogResult answer, Action action)
        {
            using var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (box != null)
                    box.DialogResult = answer;
            };
            timer.Start();
            action();
        }

        private static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        private static ExtendedRichTextBox[] Areas() => Controls(Workspace.Context.MainController.View).OfType<ExtendedRichTextBox>().ToArray();

        private static IEnumerable<Control> Controls(Control parent)
            => parent.Controls.Cast<Control>().SelectMany(x => Controls(x).Prepend(x));

        private static void MarkDeleted(string prefix)
        {
            foreach (var speaker in Workspace.Context.Session.Speakers.Items.Where(x => x.Name.StartsWith(prefix)))
                speaker.Ordinal = null;
        }
    }
}
