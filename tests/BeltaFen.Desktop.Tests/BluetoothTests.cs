/*
 * Runs the Bluetooth broadcast path end to end. Each test sets BELTAFEN_PHONE_DIR to a fresh
 * folder and writes the phone's state as read.json. It then turns broadcasting on through the menu
 * switch and waits for the JSON lines the program writes to written.txt. The phone state is a
 * ReadResult that the test mutates; each change needs another PhoneShows to rewrite the file. Both
 * tests toggle broadcasting off at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BeltaFen.Desktop.Models.Bluetooth;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    public class BluetoothTests
    {
        [Fact]
        public void PhoneIsOfferedTheDesktopLogsInWithTheSessionPinAndReceivesCaptionLines()
        {
            // The folder sits under Workspace.Folder. written.txt collects each write the program
            // makes as one line, and WaitForWrite reads it back.
            var phone = Directory.CreateDirectory(Path.Combine(Workspace.Folder, "phone")).FullName;
            var written = Path.Combine(phone, "written.txt");
            Environment.SetEnvironmentVariable("BELTAFEN_PHONE_DIR", phone);
            var sessionPin = Workspace.Context.Model.SessionPin;
            var phoneState = new ReadResult { MobileAppUuid = Guid.NewGuid() };
            // Re-serialises the whole current phoneState on each call, replacing the previous
            // read.json.
            void PhoneShows() => File.WriteAllText(Path.Combine(phone, "read.json"), JsonConvert.SerializeObject(phoneState));

            PhoneShows();
            FindKeyboards();
            Toggle();
            Assert.EndsWith(LocalResource.BluetoothBroadcastingStartedNot, LastNotification());
            // The first write offers the desktop. Its desktopInfo.uuid is what the phone must
            // select next.
            var desktop = WaitForWrite(written, x => x["desktopInfo"] != null);

            phoneState.SelectedDesktopUuid = (Guid)desktop["desktopInfo"]["uuid"];
            // A wrong PIN must first get a readResponse with success false; only then is the right
            // PIN tried.
            phoneState.SessionPin = "wrong";
            PhoneShows();
            Assert.NotNull(WaitForWrite(written, x => x["readResponse"]?["success"]?.Value<bool>() == false));

            phoneState.SessionPin = sessionPin;
            PhoneShows();
            Assert.NotNull(WaitForWrite(written, x => x["readResponse"]?["success"]?.Value<bool>() == true));

            // Once IsLogged is set, the test expects the speaker list and then the typed text as a
            // line message.
            phoneState.IsLogged = true;
            PhoneShows();
            Assert.NotNull(WaitForWrite(written, x => x["speakers"] != null));
            NewLine();
            Type("good morning");
            Assert.NotNull(WaitForWrite(written, x => (string)x["line"]?["text"] == "good morning"));

            // Toggling a second time stops broadcasting, which the notification text confirms.
            Toggle();
            Assert.EndsWith(LocalResource.BluetoothBroadcastingAbortedNot, LastNotification());
        }

        [Fact]
        public void MessagesQueuedForAPhoneAreAllSentAfterItsLinesAreMerged()
        {
            var phone = Directory.CreateDirectory(Path.Combine(Workspace.Folder, "phone-merge")).FullName;
            var written = Path.Combine(phone, "written.txt");
            // The variable is process-wide, so this test uses its own folder to keep its
            // written.txt apart from the first test's.
            Environment.SetEnvironmentVariable("BELTAFEN_PHONE_DIR", phone);
            var phoneState = new ReadResult { MobileAppUuid = Guid.NewGuid() };
            void PhoneShows() => File.WriteAllText(Path.Combine(phone, "read.json"), JsonConvert.SerializeObject(phoneState));
            // Queues a LineChangedMessage straight through Bluetooth.QueueMessages, without
            // typing, with captioner and session both 1.
            void Queue(int lineId, string text) =>
                Bluetooth.QueueMessages(new List<BeltaFen.Desktop.Models.Bluetooth.Message> { new LineChangedMessage(new Line { LineId = lineId, CaptionerId = 1, SessionId = 1, Text = text, Timestamp = DateTime.Now }) });

            PhoneShows();
            FindKeyboards();
            Toggle();
            try
            {
                var desktop = WaitForWrite(written, x => x["desktopInfo"] != null);
                // The queue holds the show-speaker-name setting; a line changed three times merges it.
                foreach (var text in new[] { "one", "one two", "one two three" })
                    Queue(900, text);
                // Lines are queued from pool threads at once, each time with a line changed again.
                Parallel.For(0, 400, i => { Queue(1000 + i, "line " + i); Queue(900, "again"); });

                // Login details are set only after everything is queued, so all messages wait in
                // the queue until the phone is logged in.
                phoneState.SelectedDesktopUuid = (Guid)desktop["desktopInfo"]["uuid"];
                phoneState.SessionPin = Workspace.Context.Model.SessionPin;
                phoneState.IsLogged = true;
                PhoneShows();
                Assert.NotNull(WaitForWrite(written, x => x["showSpeakerName"] != null));
                Assert.NotNull(WaitForWrite(written, x => (string)x["line"]?["text"] == "again"));
                // Counts distinct line ids of 1000 and up across all writes. All 400 lines queued
                // in parallel must arrive; a line sent more than once counts only once.
                var lines = File.ReadAllLines(written).Select(JObject.Parse).Where(x => (int?)x["line"]?["lineId"] >= 1000);
                Assert.Equal(400, lines.Select(x => (int)x["line"]["lineId"]).Distinct().Count());
            }
            finally
            {
                // Broadcasting is turned off even when an assertion fails, so it is not left
                // running after the test.
                Toggle();
            }
        }

        /// <summary>
        /// A click on the menu's broadcast switch.
        /// </summary>
        private static void Toggle()
        {
            // Searches all nested controls by the designer name; Single throws if none or several
            // match.
            var toggle = ShownView().Controls.Find("toggleButton1", true).Single();
            // OnClick is protected, so it is called by reflection. The call dispatches to
            // ToggleButton's override, which flips the switch and raises Click and
            // SliderValueChanged.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toggle, new object[] { System.EventArgs.Empty });
        }

        /// <summary>
        /// The last whole line the program has written to the stand-in phone that matches, waiting
        /// up to ten seconds for it.
        /// </summary>
        private static JObject WaitForWrite(string file, Func<JObject, bool> match)
        {
            // Checks every 100 ms for at most 100 rounds, calling Pump(100) between checks.
            for (var waited = 0; waited < 10_000; waited += 100)
            {
                if (File.Exists(file))
                {
                    // FileShare.ReadWrite lets the file be read even while it is open for
                    // appending.
                    using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        var lines = reader.ReadToEnd().Split('\n');
                        // The last split piece follows the final newline, so it is either empty or
                        // a half-written line that JObject.Parse would reject. For example,
                        // {"a":1} newline {"b" gives two pieces, and only the first is parsed.
                        var found = lines.Take(lines.Length - 1).Select(JObject.Parse).LastOrDefault(match);
                        if (found != null)
                            return found;
                    }
                }
                Pump(100);
            }
            // Returns null on timeout. Callers either assert NotNull or index into the result,
            // which then throws.
            return null;
        }
    }
}
