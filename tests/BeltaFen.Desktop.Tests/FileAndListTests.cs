/*
 * Works the File, Add abbreviation and Lists screens of the running main window through the shared
 * Ui helpers, then checks the shown controls, the shared Model and session, and files on disk.
 * Tests that change shared state record it first and put it back in finally: the session's name,
 * path and added lines, every writable property of the main model, and the captioners.
 * database.json is rewritten by the program on its own, so Read waits until it matches the Model
 * before parsing it. Lists made here go through RemoveLists, which returns to the File screen
 * first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.File.Add;
using BeltaFen.Desktop.Views.File.Edit;
using BeltaFen.Desktop.Views.File.Navigation;
using BeltaFen.Desktop.Views.List.AddPreset;
using BeltaFen.Desktop.Views.List.Main;
using BeltaFen.Desktop.Views.List.Navigation;
using BeltaFen.Desktop.Views.Notification;
using Newtonsoft.Json.Linq;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The File (F1), Add abbreviation (F2) and Lists (F3) screens in the shown main window, used
    /// through their buttons, boxes, menus and dialogs as the navigator joins their controllers. Files
    /// go to the throw-away folder; lists a test makes start with "FL" and are removed at its end.
    /// </summary>
    public class FileAndListTests
    {
        /// <summary>
        /// An empty name keeps the add screen open and an empty rename keeps the rename screen
        /// open; only a named create or rename moves on, the rename also reaching the session
        /// object taken at the start.
        /// </summary>
        [Fact]
        public void NewSessionAndRenameRefuseAnEmptyName()
        {
            var session = Workspace.Context.Session;
            Press(Keys.F1);
            Click("btnNewProject");
            Click("createButton");
            Assert.IsType<FileAddView>(Screen());
            Type("nameTextBox", "FL day");
            Click("createButton");
            Assert.Equal("FL day", Find<Label>("labelSessionName").Text);

            Click("btnEditSessionName");
            Type("tbName", "");
            Click("updateButton");
            Assert.IsType<FileEditSessionNameView>(Screen());
            Type("tbName", "FL morning");
            Click("updateButton");
            Assert.IsType<FileNavigationView>(Screen());
            Assert.Equal("FL morning", session.SessionName);
        }

        [Fact]
        public void SessionIsSavedAsJsonAndAsTextAndOpensOnlyFromJson()
        {
            var session = Workspace.Context.Session;
            var speaker = session.Speakers.Add(new SpeakerDomainModel { Id = 901, Name = "FL Ann" });
            // Two lines by speaker 901 get LineIds 901 and 902 and the current time; each goes
            // into both Session and SessionLocal, which finally empties again.
            var lines = new[] { "first line", "second line" }.Select((text, i) => new ReplayDomainModel { LineId = 901 + i, SpeakerId = 901, Text = text, ChangeTimestamp = DateTime.Now.Ticks }).ToList();
            lines.ForEach(x => { session.Session.Items.Add(x); session.SessionLocal.Items.Add(x); });
            var json = Path.Combine(Workspace.Folder, "fl-session.json");
            var txt = Path.Combine(Workspace.Folder, "fl-session.txt");
            // Name and path are restored in finally, since the files opened below replace them.
            var (name, path) = (session.SessionName, session.SessionPath);
            FindKeyboards();
            try
            {
                Press(Keys.F1);
                SaveAs("saveFileDialogSaveProject", json, () => Click("btnSaveProject"));
                SaveAs("saveFileDialogSaveAsText", txt, () => Click("btnSaveAsText"));
                // Each text line for FL Ann is cut after its first "] ", leaving "speaker: text"
                // in the order spoken.
                Assert.Equal(new[] { "FL Ann: first line", "FL Ann: second line" }, File.ReadAllLines(txt).Where(x => x.Contains("FL Ann")).Select(x => x.Substring(x.IndexOf("] ") + 2)));

                // A .txt is refused; the session just saved is already imported, so it stays as it is.
                var record = session.Session;
                Field<FileDialog>(Screen(), "openFileDialogOpenProject").FileName = txt;
                // Two boxes: the open file dialog and the refusal of the .txt.
                Assert.Equal(2, Answer(() => Click("btnOpenProject"), DialogResult.OK).Count);
                Field<FileDialog>(Screen(), "openFileDialogOpenProject").FileName = json;
                // The json brings the file dialog and one question, answered No.
                Assert.Equal(2, Answer(() => Click("btnOpenProject"), DialogResult.OK, DialogResult.No).Count);
                Assert.Same(record, session.Session);
                // The saved json holds both lines of speaker 901.
                Assert.Equal(new[] { "first line", "second line" }, ((JArray)Read(json)["Session"]["Items"]).Where(x => (int)x["SpeakerId"] == 901).Select(x => (string)x["Text"]));

                // Another session file replaces the ongoing one when asked; the keyboards type on.
                var other = Read(json);
                other["SessionName"] = "FL other";
                var opened = Path.Combine(Workspace.Folder, "fl-other.json");
                // A copy with another SessionName acts as a different session file.
                File.WriteAllText(opened, other.ToString());
                Field<FileDialog>(Screen(), "openFileDialogOpenProject").FileName = opened;
                Assert.Equal(2, Answer(() => Click("btnOpenProject"), DialogResult.OK, DialogResult.No).Count);
                TypedTextAppears();

                // With no session recorded, another session file opens at once; the screen shows its name.
                File.Delete(Path.Combine(Workspace.Folder, "session.json"));
                Field<FileDialog>(Screen(), "openFileDialogOpenProject").FileName = opened;
                Answer(() => Click("btnOpenProject"), DialogResult.OK);
                Assert.Equal("FL other", Find<Label>("labelSessionName").Text);

                // With a recorded session file that was moved or deleted, another one opens when asked.
                Serializer.Save(Path.Combine(Workspace.Folder, "session.json"), new SessionDomainModel { SessionPath = Path.Combine(Workspace.Folder, "fl-gone.json") });
                other["SessionName"] = "FL third";
                File.WriteAllText(opened, other.ToString());
                Field<FileDialog>(Screen(), "openFileDialogOpenProject").FileName = opened;
                Answer(() => Click("btnOpenProject"), DialogResult.OK, DialogResult.No);
                Assert.Equal("FL third", Find<Label>("labelSessionName").Text);
            }
            finally
            {
                // The opened session holds copies of the lines and the speaker.
                session.Session.Items.Where(x => x.SpeakerId == 901).ToList().ForEach(x => { session.Session.Items.Remove(x); session.SessionLocal.Items.Remove(x); });
                session.Speakers.Remove(speaker.Name);
                (session.SessionName, session.SessionPath) = (name, path);
                // Saving writes the restored name and path so later tests start from them.
                session.Save();
            }
        }

        [Fact]
        public void SettingsAreExportedAndImportedAgainAfterAskingWhenChanged()
        {
            var file = Path.Combine(Workspace.Folder, "fl-settings.json");
            var changed = Path.Combine(Workspace.Folder, "fl-settings-changed.json");
            // The import replaces the settings; the other tests get the program's own back.
            var saved = typeof(MainDomainModel).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.CanWrite).Select(x => (x, x.GetValue(Model))).ToList();
            var captioners = Workspace.Context.Session.Captioners;
            FindKeyboards();
            try
            {
                Press(Keys.F1);
                SaveAs("saveFileDialogExportSettings", file, () => Click("btnExportProject"));
                // The export holds every list in the Model.
                Assert.Equal(Model.Lists.Items.Count, ((JArray)Read(file)["Lists"]["Items"]).Count);

                // The same settings are already imported: nothing is replaced.
                var lists = Model.Lists;
                Field<FileDialog>(Screen(), "openFileDialogImportSettings").FileName = file;
                // Only the file dialog appears, and Model.Lists stays the same object.
                Answer(() => Click("btnImportProject"), DialogResult.OK);
                Assert.Same(lists, Model.Lists);

                var copy = Read(file);
                ((JArray)copy["Lists"]["Items"]).Add(JObject.FromObject(new { Name = "FL imported", SubLists = new { Items = new object[0] } }));
                File.WriteAllText(changed, copy.ToString());
                Press(Keys.F1);
                Field<FileDialog>(Screen(), "openFileDialogImportSettings").FileName = changed;
                // A changed file brings two boxes, and the new list is in the Model afterwards.
                Assert.Equal(2, Answer(() => Click("btnImportProject"), DialogResult.OK).Count);
                Assert.NotNull(Model.Lists["FL imported"]);
                TypedTextAppears();
            }
            finally
            {
                // Puts back every property recorded before the import.
                saved.ForEach(x => x.Item1.SetValue(Model, x.Item2));
                Workspace.Context.Session.Captioners = captioners;
                Workspace.Context.Navigator.ActivateController<NotificationController>();
                RemoveLists();
            }
        }

        [Fact]
        public void AbbreviationsGoToEachSubListByButtonOrKeyAndNoListEmptyOrTakenAreRefused()
        {
            var list = Model.Lists.Add(new ListDomainModel("FL F2"));
            Model.Lists.Add(new ListDomainModel("FL F2 other"));
            // With a non-Admin keyboard, Ctrl+Q is tapped before the add keys are used and again
            // before the button is tried.
            var captioner = Keyboard() != KeyBindingModeType.Admin;
            try
            {
                // In the shown window the first of the lists is picked at once, and an add empties the boxes.
                ShownView();
                Press(Keys.F2);
                Assert.Equal("FL F2", Find<ComboBox>("cmbListItems").Text);
                Type("tbAbbreviation", "fa");
                Type("tbFullText", "first");
                Click("btnAddToShortForms");
                Assert.Equal("", Find<TextBox>("tbAbbreviation").Text + Find<TextBox>("tbFullText").Text);
                Type("tbAbbreviation", "fb");
                Type("tbFullText", "second");
                Click("btnAddToAutoCorrections");
                Type("tbAbbreviation", "fc");
                Type("tbFullText", "third");
                if (captioner)
                    Tap(50, Keys.Q, Keys.ControlKey);
                // F11 adds fc third, which ends up after fb in the sub-list order checked below.
                Tap(50, Keys.F11);
                Type("tbAbbreviation", "fa");
                Type("tbFullText", "taken");
                // fa already sits in ShortForms, so it is refused for Events: a taken abbreviation
                // is refused across the list's sub-lists.
                Click("btnAddToEvents");
                Type("tbAbbreviation", "");
                Type("tbFullText", "no abbreviation");
                // An empty abbreviation is refused.
                Click("btnAddToEvents");
                // A sub-list whose active preset is gone holds no duplicate; the others still take entries.
                list.SubLists["Events"].ActivePresetName = "FL gone";
                Type("tbAbbreviation", "fe");
                Type("tbFullText", "fifth");
                Click("btnAddToShortForms");

                // With no list picked the add keys and buttons are refused; other keys open no box.
                Find<ComboBox>("cmbListItems").SelectedIndex = -1;
                Type("tbAbbreviation", "fd");
                Type("tbFullText", "fourth");
                // With no list picked, D raises no box while F9 raises one, answered OK.
                Assert.Empty(Answer(() => Tap(50, Keys.D), DialogResult.OK));
                Assert.Single(Answer(() => Tap(50, Keys.F9), DialogResult.OK));
                if (captioner)
                    Tap(50, Keys.Q, Keys.ControlKey);
                // The button is refused with one box too, so fd is added nowhere.
                Assert.Single(Answer(() => Click("btnAddToShortForms"), DialogResult.OK));

                // Only the first preset of each sub-list is read: fa and fe in ShortForms, fb in
                // AutoCorrections, fc last.
                Assert.Equal(new[] { "fa first", "fe fifth", "fb second", "fc third" }, list.SubLists.Items.SelectMany(x => x.Presets.Items[0].Abbreviations.Items.Select(a => a.Abbreviation + " " + a.FullText)));
            }
            finally
            {
                RemoveLists();
            }
        }

        [Fact]
        public void ListsAreCreatedUnlessEmptyOrTakenAndDeletedAfterAsking()
        {
            try
            {
                Press(Keys.F3);
                // The empty name and the repeated FL one are refused.
                foreach (var name in new[] { "", "FL one", "FL two", "FL one" })
                {
                    Click("btnCreateList");
                    Type("nameTextBox", name);
                    Click("createButton");
                }
                Assert.Equal(new[] { "FL one", "FL two" }, Buttons().Where(x => x.StartsWith("FL")).OrderBy(x => x));

                Open("FL two");
                Answer(() => Click("btnListDelete"), DialogResult.No);
                Assert.IsType<ListCollectionView>(Screen());
                Answer(() => Click("btnListDelete"), DialogResult.Yes);
                Assert.IsType<ListNavigationView>(Screen());
                // The deletion is checked in database.json, not only on screen.
                Assert.Equal(new[] { "FL one" }, ((JArray)Read("database.json")["Lists"]["Items"]).Select(x => (string)x["Name"]).Where(x => x.StartsWith("FL")));
            }
            finally
            {
                RemoveLists();
            }
        }

        [Fact]
        public void ListScreenAddsSearchesEditsAndDeletesAbbreviationsOnEachTab()
        {
            var list = Model.Lists.Add(new ListDomainModel("FL med"));
            try
            {
                Press(Keys.F3);
                Open("FL med");
                // Opening saves; the adds, the edit and the delete below reach database.json by themselves.
                Pump(0, () => Saved("database.json", Model));
                AddAbbreviation("bp", "blood pressure");
                AddAbbreviation("ecg", "electrocardiogram");
                // The repeated bp is refused, leaving two rows.
                AddAbbreviation("bp", "taken");
                var grid = Find<DataGridView>("abbreviationsDataGridView");
                Assert.Equal(2, grid.Rows.Count);
                // PRESS finds bp through its full text, so the search reads full texts and ignores
                // case.
                Type("tbSearch", "PRESS");
                Assert.Equal("bp", grid.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
                Click("btnClearSearch");
                Assert.Equal(2, grid.Rows.Count);

                grid.CurrentCell = grid.Rows[1].Cells[1];
                ((AbbreviationModel)grid.CurrentRow.DataBoundItem).FullText = "ECG trace";
                ((ListCollectionView)Screen()).AbbreviationsDataGridView_CellContentClick(grid, new DataGridViewCellEventArgs(3, 0));

                // Tab 2 shows the third sub-list, still empty, where mi is added.
                Find<TabControl>("subListTabControl").SelectedIndex = 2;
                Assert.Equal(0, grid.Rows.Count);
                AddAbbreviation("mi", "myocardial infarction");

                // One string per sub-list; the middle one holds nothing.
                var items = list.SubLists.Items.Select(x => string.Join(",", x.Presets.Items[0].Abbreviations.Items.Select(a => a.Abbreviation + " " + a.FullText)));
                Assert.Equal(new[] { "ecg ECG trace", "", "mi myocardial infarction" }, items);
                var saved = ((JArray)Read("database.json")["Lists"]["Items"]).Single(x => (string)x["Name"] == "FL med")["SubLists"]["Items"];
                // database.json holds the same entries, sub-list by sub-list.
                Assert.Equal(items, saved.Select(x => string.Join(",", x["Presets"]["Items"][0]["Abbreviations"]["Items"].Select(a => a["Abbreviation"] + " " + a["FullText"]))));
            }
            finally
            {
                RemoveLists();
            }
        }

        [Fact]
        public void PresetsAreAddedSwitchedExportedImportedAndDeletedButTheFirst()
        {
            var list = Model.Lists.Add(new ListDomainModel("FL presets"));
            var file = Path.Combine(Workspace.Folder, "fl-preset.json");
            try
            {
                Press(Keys.F3);
                Open("FL presets");
                // The empty name and Default, the existing first preset's name, are refused and
                // keep the add screen open, so the button is clicked only when that screen is not
                // shown; Cardio is then made.
                foreach (var name in new[] { "", "Default", "Cardio" })
                {
                    if (!(Screen() is ListAddPresetView))
                        Click("newPresetButton");
                    Type("nameTextBox", name);
                    Click("createButton");
                }
                var view = (ListCollectionView)Screen();
                // Index 1 is Cardio; the handler is called directly since a change from code
                // raises no commit event, and ca is then added to Cardio.
                Find<ComboBox>("cmbPresets").SelectedIndex = 1;
                view.CmbPresets_SelectionChangeCommitted(null, System.EventArgs.Empty);
                AddAbbreviation("ca", "cardiac arrest");
                var shortForms = list.SubLists["ShortForms"];
                Assert.Equal("Cardio", shortForms.ActivePresetName);

                SaveAs("presetSaveFileDialog", file, () => Menu("tsmiPresetExport"));
                Assert.Equal("ca", (string)Read(file)["Abbreviations"]["Items"][0]["Abbreviation"]);
                Field<FileDialog>(view, "presetOpenFileDialog").FileName = file;
                // On the ShortForms tab the import brings two boxes: the file dialog and a
                // question, answered Yes.
                Assert.Equal(2, Answer(() => Menu("tsmiPresetImport"), DialogResult.OK, DialogResult.Yes).Count);
                Find<TabControl>("subListTabControl").SelectedIndex = 2;
                // On tab 2 the import has only the file dialog, and Cardio becomes the active
                // preset of Events.
                Assert.Single(Answer(() => Menu("tsmiPresetImport"), DialogResult.OK));
                var events = list.SubLists["Events"];
                Assert.Equal("Cardio", events.ActivePresetName);

                // Yes deletes Cardio from Events.
                Answer(() => Menu("tsmiPresetDelete"), DialogResult.Yes);
                // Deleting Default, the first preset, brings a question and then a box answered
                // OK, and Default stays.
                Assert.Equal(2, Answer(() => Menu("tsmiPresetDelete"), DialogResult.Yes, DialogResult.OK).Count);
                Assert.Equal(new[] { "Default", "Cardio" }, shortForms.Presets.Items.Select(x => x.Name));
                // ShortForms keeps Cardio with ca after the import replaced it.
                Assert.Equal("ca", shortForms.Presets.Items[1].Abbreviations.Items.Single().Abbreviation);
                Assert.Equal(new[] { "Default" }, events.Presets.Items.Select(x => x.Name));
            }
            finally
            {
                RemoveLists();
            }
        }

        [Fact]
        public void ListIsExportedAndImportedAgainAskingBeforeItReplacesOne()
        {
            var list = Model.Lists.Add(new ListDomainModel("FL export"));
            list.SubLists["Events"].Presets.Items[0].Abbreviations.Add(new AbbreviationDomainModel { Name = "ev", Abbreviation = "ev", FullText = "event" });
            var file = Path.Combine(Workspace.Folder, "fl-list.json");
            try
            {
                Press(Keys.F3);
                Open("FL export");
                SaveAs("listSaveFileDialog", file, () => Menu("tsmiListExport"));
                // Deleting the list after export lets the first import add it anew.
                Answer(() => Click("btnListDelete"), DialogResult.Yes);
                Assert.Null(Model.Lists["FL export"]);

                Field<FileDialog>(Screen(), "listOpenFileDialog").FileName = file;
                // The first import has only the file dialog; the second finds the list present and
                // asks, Yes replacing it.
                Answer(() => Menu("tsmiImport"), DialogResult.OK);
                Assert.Equal(2, Answer(() => Menu("tsmiImport"), DialogResult.OK, DialogResult.Yes).Count);
                Assert.Equal("FL export", Buttons().Single(x => x.StartsWith("FL")));
                Assert.Equal("event", Model.Lists["FL export"].SubLists["Events"].Presets.Items[0].Abbreviations["ev"].FullText);

                // A list read from a file, as at start, saves a change inside it too.
                Open("FL export");
                Pump(0, () => Saved("database.json", Model));
                AddAbbreviation("ex", "example");
                var saved = ((JArray)Read("database.json")["Lists"]["Items"]).Single(x => (string)x["Name"] == "FL export")["SubLists"]["Items"][0];
                Assert.Equal("example", (string)saved["Presets"]["Items"][0]["Abbreviations"]["Items"].Single()["FullText"]);
            }
            finally
            {
                RemoveLists();
            }
        }

        /// <summary>
        /// Once the caption area is built again, a line typed on the first keyboard shows in it.
        /// </summary>
        private static void TypedTextAppears()
        {
            AreaShown();
            NewLine();
            Type("typed on");
            Assert.Equal("typed on", Area().TextWithoutPreDefinitionCurrentLine);
        }

        private static void AddAbbreviation(string abbreviation, string fullText)
        {
            Type("tbAbbreviationAdd", abbreviation);
            Type("tbFullTextAdd", fullText);
            Click("addAbbrevationButton");
        }

        /// <summary>
        /// The file as JSON; database.json once it holds the model as it is now.
        /// </summary>
        private static JObject Read(string file)
        {
            // Only database.json is waited for, as the program rewrites it by itself; other files
            // are already on disk.
            Pump(0, () => file != "database.json" || Saved(file, Model));
            return JObject.Parse(File.ReadAllText(file));
        }

        private static void RemoveLists()
        {
            // Leaves the list screens before removing their lists.
            Press(Keys.F1);
            foreach (var list in Model.Lists.Items.Where(x => x.Name.StartsWith("FL")).ToList())
                Model.Lists.Items.Remove(list);
        }
    }
}
