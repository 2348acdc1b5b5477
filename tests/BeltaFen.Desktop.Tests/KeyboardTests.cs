/*
 * Drives the program's keyboard handling from start to finish. Each test calls Start to bind the
 * keyboards and show the area with speaker names, then sends key taps and checks the keyboard's
 * mode, the captioners' bindings, the area's current line and the latest notification. All tests
 * share one workspace and session. Any test that changes shared state (a captioner, a speaker, a
 * key binding, the device list or the name display) restores it in a finally block so later tests
 * see what they expect. Private helpers add speakers through the Speakers screen, hide them again,
 * and raise the device-change message through the application's message filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Captioning;
using BeltaFen.Desktop.Views.Speaker.Navigation;
using BeltaFen.RawInput;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// Keys go in as the window's key messages through the application's message filters, as under
    /// Mono the stand-in keyboards receive them; the first stand-in keyboard types unless Pause
    /// switched to the second.
    /// </summary>
    public class KeyboardTests
    {
        [Fact]
        public void KeyboardsAreFoundAtStartAndBoundToCaptionerOne()
        {
            var model = Start();

            // Two keyboards is the count before any test plugs more in. The plugging test takes
            // its own two out again and waits until the count is back to two.
            Assert.Equal(2, model.Keyboards.Items.Count);
            Assert.True(model.Captioners["Captioner 1"].IsDefault);
            // Items[0] is the keyboard that types in the other tests, so its binding to the
            // default captioner is something they all rely on.
            Assert.Equal("Captioner 1", model.Keyboards.Items[0].KeyboardCaptionerName);
            Assert.EndsWith("HID Keyboard Device", model.Keyboards.Items[0].Name);
        }

        [Fact]
        public void CtrlQSwitchesTheKeyboardToAdminModeAndBack()
        {
            var model = Start();

            // Ctrl+Q toggles the mode, so the second tap puts keyboard 0 back into the Captioner
            // mode that later tests expect.
            Tap(Keys.Q, Keys.ControlKey);
            Assert.Equal(KeyBindingModeType.Admin, model.Keyboards.Items[0].KeyboardModeType);
            Assert.EndsWith("is now in Admin mode.", LastNotification());

            Tap(Keys.Q, Keys.ControlKey);
            Assert.Equal(KeyBindingModeType.Captioner, model.Keyboards.Items[0].KeyboardModeType);
        }

        [Fact]
        public void CtrlShiftQGivesTheSecondKeyboardItsOwnCaptionerAndRefusesItsOnlyKeyboard()
        {
            var model = Start();

            // Pause makes the second keyboard the typing one, so the Ctrl+Shift+Q below acts on
            // Items[1]. The Pause in finally hands typing back to the first keyboard.
            Tap(Keys.Pause);
            try
            {
                Tap(Keys.Q, Keys.ControlKey, Keys.ShiftKey);
                // The new captioner's name is not fixed, so it is read back from the keyboard
                // instead of asserted. It must differ from Captioner 1 and have active area 2.
                var captioner = model.Keyboards.Items[1].KeyboardCaptionerName;
                Assert.NotEqual("Captioner 1", captioner);
                Assert.Contains($"is now connected to {captioner} captioner", LastNotification());
                Assert.Equal(2, model.Captioners[captioner].ActiveAreaId);

                // A second Ctrl+Shift+Q is refused because this keyboard is the only one on its
                // captioner. The binding read back must be unchanged.
                Tap(Keys.Q, Keys.ControlKey, Keys.ShiftKey);
                Assert.EndsWith($"is the last keyboard connected to {captioner}.", LastNotification());
                Assert.Equal(captioner, model.Keyboards.Items[1].KeyboardCaptionerName);
            }
            finally
            {
                Tap(Keys.Pause);
            }
        }

        [Fact]
        public void TwoKeyboardsPluggedInTogetherGetTheirOwnNumbersAlsoWithoutARegistryEntry()
        {
            var model = Start();
            var session = Workspace.Context.Session;
            // Reads Device's private static keyboard list by reflection. Entries added to it are
            // then found when the device-change message is handled.
            var keyboards = (List<DeviceInfo>)typeof(Device).GetField("Keyboards", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Two more stand-in keyboards, whose Enum entries Windows has not written.
            var plugged = new[] { 3, 4 }.Select(n => new DeviceInfo { DeviceName = $@"\\?\HID#VID_0000&PID_00{n}5#1&0&00{n}5#{{884b96c3-56ef-11d1-bc8c-00a0c91405dd}}", DeviceType = DeviceType.Keyboard, Handle = (IntPtr)(0x20000 + n) }).ToList();
            // Snapshot of the captioners before plugging, so finally removes only the ones created
            // for the new keyboards.
            var captioners = model.Captioners.Items.ToList();
            keyboards.AddRange(plugged);
            try
            {
                DevicesChange();
                // Pump keeps messages running until the predicate holds, since binding the new
                // keyboards happens after the message, not inside it.
                Pump(0, () => model.Keyboards.Items.Count == 4);
                // Each keyboard gets its own ordinal. The two added together get 3 and 4 rather
                // than both taking the same next number.
                Assert.Equal(new[] { 1, 2, 3, 4 }, model.Keyboards.Items.Select(x => x.Ordinal).OrderBy(x => x));
                // Names begin with the two-digit ordinal and a space, so the added keyboards'
                // names start "03 " and "04 " (sorted before comparing).
                Assert.Equal(new[] { "03 ", "04 " }, model.Keyboards.Items.Skip(2).Select(x => x.Name.Substring(0, 3)).OrderBy(x => x));
            }
            finally
            {
                // Removes the created captioners from both the model and the session, so neither
                // keeps a captioner that later tests don't expect.
                foreach (var captioner in model.Captioners.Items.Except(captioners).ToList())
                {
                    model.Captioners.Items.Remove(captioner);
                    session.Captioners.Remove(captioner.Name);
                }
                // Passing plugged.Contains removes exactly the two added entries. The following
                // device change drops their keyboards again.
                keyboards.RemoveAll(plugged.Contains);
                DevicesChange();
                Pump(0, () => model.Keyboards.Items.Count == 2);
                AreaShown();
            }
        }

        [Fact]
        public void ResumeScriptWithNoScriptToResumeLeavesTheKeyboardInCaptionerMode()
        {
            var model = Start();
            var resume = model.GetKeyBindingByType(KeyBindingType.ResumeScript);
            // Saves the ResumeScript shortcut and the active shortcode so finally can put both
            // back. The test rebinds resume to bare Space and points it at a shortcode with no
            // script.
            var (shortcut, shortcode) = (resume.KeyboardShortcut, model.Scripts.ActiveScriptShortcode);
            // Bound to Space, whose release is reported too, as F8 keeps a binding without modifiers.
            resume.KeyboardShortcut = new KeyboardShortcut { KeyCode = Keys.Space };
            model.Scripts.ActiveScriptShortcode = "no such script";
            try
            {
                // With no script to resume, the keyboard stays in Captioner mode. A following
                // Ctrl+Q still switches to Admin, so the mode is not left stuck.
                Tap(Keys.Space);
                Assert.Equal(KeyBindingModeType.Captioner, model.Keyboards.Items[0].KeyboardModeType);
                Tap(Keys.Q, Keys.ControlKey);
                Assert.Equal(KeyBindingModeType.Admin, model.Keyboards.Items[0].KeyboardModeType);
            }
            finally
            {
                (resume.KeyboardShortcut, model.Scripts.ActiveScriptShortcode) = (shortcut, shortcode);
                // Set directly because the Ctrl+Q above left keyboard 0 in Admin mode.
                model.Keyboards.Items[0].KeyboardModeType = KeyBindingModeType.Captioner;
            }
        }

        [Fact]
        public void TypedTextAppearsInTheCaptionersArea()
        {
            Start();

            // From the end of the text, where another test may have left the caret mid-line.
            Tap(Keys.End, Keys.ControlKey);
            // Return starts a fresh line, so EndsWith checks only what this test types.
            Tap(Keys.Return);
            Type("hello world");

            Assert.EndsWith("hello world", Area().TextWithoutPreDefinitionCurrentLine);
            Assert.NotEmpty(Workspace.Context.Session.Speakers.Items);
        }

        [Fact]
        public void CaptionsAreEditedWithBackspaceDeleteArrowsAndHome()
        {
            Start();

            NewLine();
            Type("one two three");
            // Trace: Back removes the last "e" ("one two thre"). Ctrl+Back then erases that word
            // back to its space, leaving "one two ".
            Tap(Keys.Back);
            Tap(Keys.Back, Keys.ControlKey);
            Assert.Equal("one two ", Area().TextWithoutPreDefinitionCurrentLine);

            // Trace: two Lefts put the caret before "o ", and "x" gives "one twxo ". Home goes to
            // the text start after the name, Right moves past "o", and Delete plus "n" puts back
            // the "n" it removed.
            Tap(Keys.Left);
            Tap(Keys.Left);
            Type("x");
            Tap(Keys.Home);
            Tap(Keys.Right);
            Tap(Keys.Delete);
            Type("n");
            Assert.Equal("one twxo ", Area().TextWithoutPreDefinitionCurrentLine);

            // The caret is inside the first word here, yet only "fresh" remains afterwards, so
            // Ctrl+Delete clears the whole line text.
            Tap(Keys.Delete, Keys.ControlKey);
            Type("fresh");
            Assert.Equal("fresh", Area().TextWithoutPreDefinitionCurrentLine);
        }

        [Fact]
        public void BackspaceAndDeleteJoinLinesOfSpeakersWithNamesOfOtherLengths()
        {
            Start();
            NewLine();
            // The returned number-pad key picks Al for the second line, so the two joined lines
            // carry speaker names of different lengths.
            var al = AddSpeaker("Al");
            try
            {
                Type("one");
                Tap(Keys.Return);
                Tap(al);
                Type("two");
                Tap(Keys.Home);
                // Back at the text start, just after the speaker name, joins this line to the one
                // above instead of deleting a character of the name.
                Tap(Keys.Back);
                Assert.Equal("onetwo", Area().TextWithoutPreDefinitionCurrentLine);

                Tap(Keys.End);
                Tap(Keys.Return);
                // NumPad1 picks Speaker 1 for the third line. Up, End and Delete then join it onto
                // the line above from that line's end.
                Tap(Keys.NumPad1);
                Type("three");
                Tap(Keys.Up);
                Tap(Keys.End);
                Tap(Keys.Delete);
                Assert.Equal("onetwothree", Area().TextWithoutPreDefinitionCurrentLine);
            }
            finally
            {
                // Hides Al again so later tests don't meet an extra speaker.
                MarkDeleted("Al");
            }
        }

        [Fact]
        public void CtrlBackspaceWithNamesHiddenErasesSpacesBackToTheTextStart()
        {
            var session = Workspace.Context.Session;
            Start();
            // Runs after Start, because Start switches names back on. The finally block switches
            // them on again.
            session.ShowSpeakerNameForCaptionersCheckedStateChanged(false);
            try
            {
                AreaShown();
                NewLine();
                // Ctrl+Delete clears the line, and Return opens an empty one. With names hidden,
                // Ctrl+Back over two spaces must stop at the text start and leave the area text
                // empty.
                Tap(Keys.Delete, Keys.ControlKey);
                Tap(Keys.Return);
                Type("  ");
                Tap(Keys.Back, Keys.ControlKey);
                Assert.Equal("", Area().Text);
            }
            finally
            {
                session.ShowSpeakerNameForCaptionersCheckedStateChanged(true);
                AreaShown();
            }
        }

        [Fact]
        public void ACaptionerWithoutSpeakerErasesNothingAndTheirLineIsKeptWhenItsSpeakerIsRenamed()
        {
            Start();
            NewLine();
            var bea = AddSpeaker("Bea");
            try
            {
                Tap(bea);
                Type("owned");
                // NumPad0 takes the speaker away from the captioner. A Ctrl+Delete without a
                // speaker must then leave Bea's line as it was.
                Tap(Keys.NumPad0);
                Tap(Keys.Delete, Keys.ControlKey);
                Assert.Equal("Bea: owned", Area().CurrentLine);

                // Renames Bea to Bee on the speaker's screen. Update must return to the speaker
                // list and rewrite the line's name prefix without dropping the line.
                Open("Bea");
                Type("defaultTextBox", "Bee");
                Click("updateButton");
                Assert.IsType<SpeakerNavigationView>(Screen());
                Assert.Equal("Bee: owned", Area().CurrentLine);
            }
            finally
            {
                // The prefix "Be" covers both Bea and the renamed Bee.
                MarkDeleted("Be");
            }
        }

        [Fact]
        public void TheSameCaptionWrittenTwiceInARowIsRecordedOnce()
        {
            var local = Workspace.Context.Session.SessionLocal.Items;
            // AreaId 99 keeps this record apart from records of the areas the other tests write,
            // so it can be filtered out of the shared session-local list.
            var caption = new ReplayModel { AreaId = 99, LineId = 1, CaptionerId = 1, SpeakerId = 1, Text = "twice", ChangeTimeStamp = 1 };

            var container = new ReplayContainer();
            container.CreateNewOrUpdateExisting(Tuple.Create(0, 99), caption);
            // Same key and the same caption object twice: only one record may reach the
            // session-local list.
            container.CreateNewOrUpdateExisting(Tuple.Create(0, 99), caption);
            var added = local.Where(x => x.AreaId == 99).ToList();
            // The records are removed before the assert, so the shared session is cleaned up even
            // when the count is wrong.
            added.ForEach(x => local.Remove(x));

            Assert.Single(added);
        }

        [Fact]
        public void SpaceExpandsAnAbbreviationOfTheCaptionersListAndCtrlSpaceUndoesIt()
        {
            var model = Start();
            // Reuses Medical if an earlier test created it. A new list is expected to come with a
            // ShortForms sub-list holding at least one preset.
            var list = model.Lists["Medical"] ?? model.Lists.Add(new ListDomainModel("Medical"));
            list.SubLists["ShortForms"].Presets.Items.First().Abbreviations.Add(new AbbreviationDomainModel { Abbreviation = "bp", FullText = "blood pressure" });
            // Abbreviations apply through the captioner's list, so Captioner 1 must point at
            // Medical.
            model.Captioners["Captioner 1"].ListName = "Medical";

            NewLine();
            // The trailing space triggers the expansion of "bp".
            Type("the bp ");
            Assert.Equal("the blood pressure ", Area().TextWithoutPreDefinitionCurrentLine);

            // A captioner with no speaker leaves the expansion.
            Tap(Keys.NumPad0);
            Tap(Keys.Space, Keys.ControlKey);
            Assert.Equal("the blood pressure ", Area().TextWithoutPreDefinitionCurrentLine);
            // NumPad1 gives the captioner a speaker again, so Ctrl+Space can now undo the
            // expansion. TrimEnd allows for a trailing space.
            Tap(Keys.NumPad1);

            Tap(Keys.Space, Keys.ControlKey);
            Assert.Equal("the bp", Area().TextWithoutPreDefinitionCurrentLine.TrimEnd());
        }

        [Fact]
        public void NumPadAndTabPickTheSpeakerOfTheLine()
        {
            Start();

            NewLine();
            Type("a");
            // PredefinedTextCurrentLine holds the speaker name that starts the line. NewLine is
            // expected to have picked Speaker 1.
            Assert.Equal("Speaker 1", Area().PredefinedTextCurrentLine);

            Tap(Keys.NumPad2);
            Type("b");
            Assert.Equal("Speaker 2", Area().PredefinedTextCurrentLine);

            // Two Tabs from Speaker 2 are expected to end on Speaker 1, as the notification
            // reports.
            Tap(Keys.Tab);
            Tap(Keys.Tab);
            Assert.EndsWith("Assigned speaker: Speaker 1", LastNotification());

            Tap(Keys.NumPad0);
            Assert.EndsWith("Speaker removed.", LastNotification());
        }

        [Fact]
        public void CaptionsAreSavedToTheSessionRecordAndLoadedAgain()
        {
            Start();

            NewLine();
            Type("kept for later");
            // Pump keeps messages running long enough for the session record to be written before
            // a fresh model reads it.
            Pump(16000);

            // A new SessionDomainModel loads from storage, so the text must have been saved and
            // not just kept in the live session.
            var reloaded = new SessionDomainModel();
            reloaded.Load();
            Assert.Contains(reloaded.Session.Items, x => x.Text == "kept for later");
        }

        /// <summary>
        /// Adds the speaker on the Speakers screen (F5), after Speaker 1 that NewLine picks, and
        /// gives the number-pad key that picks it.
        /// </summary>
        private static Keys AddSpeaker(string name)
        {
            Press(Keys.F5);
            Click("btnCreateSpeaker");
            Type("defaultTextBox", name);
            Click("createButton");
            // The Keys enum lists NumPad0 to NumPad9 in order, so ordinal 2 yields NumPad2.
            return Keys.NumPad0 + Workspace.Context.Session.Speakers.Items.Single(x => x.Name == name).Ordinal.Value;
        }

        /// <summary>
        /// Takes the test's speakers off the list, as the Speakers screen's Delete does.
        /// </summary>
        private static void MarkDeleted(string prefix)
        {
            foreach (var speaker in Workspace.Context.Session.Speakers.Items.Where(x => x.Name.StartsWith(prefix)))
                speaker.Ordinal = null;
        }

        /// <summary>
        /// The message Windows sends when a keyboard is plugged in or out.
        /// </summary>
        private static void DevicesChange()
        {
            var m = Message.Create(Workspace.Context.MainController.View.Handle, 0x00FE, IntPtr.Zero, IntPtr.Zero);
            // FilterMessage passes the message through the registered message filters, which is
            // where the device change is watched for, not through the window procedure.
            Application.FilterMessage(ref m);
        }

        /// <summary>
        /// Shows the main window, as the program does, and waits for the keyboards to be bound.
        /// Lines begin with their speaker's name, once the area shows it.
        /// </summary>
        private static MainDomainModel Start()
        {
            var controller = Workspace.Context.MainController;
            FindKeyboards();
            // Names are switched on only when they are off, so a test that hid them and failed
            // before its finally still leaves later tests with names shown.
            if (!controller.Session.ShowSpeakerNameForCaptioners)
                controller.Session.ShowSpeakerNameForCaptionersCheckedStateChanged(true);
            AreaShown();
            return controller.Model;
        }
    }
}
