using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.Category.Main;
using BeltaFen.Desktop.Views.Category.Navigation;
using BeltaFen.Desktop.Views.Script.Navigation;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The Categories (F4) and Scripts (F6) screens in the shown main window, used through their
    /// buttons, boxes, grids, menus and dialogs as the navigator joins their controllers. Names a
    /// test makes start with "KP" and are removed at its end.
    /// </summary>
    public class CategoryAndScriptTests
    {
        private static MainDomainModel Model => Workspace.Context.Model;

        [Fact]
        public void CategoriesAreCreatedUnlessEmptyOrTakenOpenedAndDeletedAfterAsking()
        {
            try
            {
                Press(Keys.F4);
                foreach (var name in new[] { "", "KP one", "KP two", "KP one" })
                {
                    Click("btnCreateCategory");
                    Type("nameTextBox", name);
                    Click("createButton");
                }
                Assert.Equal(new[] { "KP one", "KP two" }, Buttons().Where(x => x.StartsWith("KP")));

                Open("KP two");
                Assert.Equal("KP two", Find<Label>("lbCategoryName").Text);
                Answer(() => Click("btnDelete"), DialogResult.No);
                Assert.IsType<CategoryView>(Screen());
                Answer(() => Click("btnDelete"), DialogResult.Yes);
                Assert.IsType<CategoryNavigationView>(Screen());
                Assert.Equal(new[] { "KP one" }, Model.Categories.Items.Select(x => x.Name).Where(x => x.StartsWith("KP")));
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void RemindersAndOverridesAreAddedFilteredEditedMovedAndDeleted()
        {
            Model.Lists.Add(new ListDomainModel("KP list")).SubLists["ShortForms"].Presets.Items[0].Abbreviations.Add(new AbbreviationDomainModel { Abbreviation = "kbp", FullText = "blood pressure" });
            var category = Model.Categories.Add(new CategoryDomainModel("KP med"));
            category.Overrides.Add(new OverrideDomainModel { Abbreviation = "kca", FullText = "cardiac arrest", Name = "kca" });
            try
            {
                Press(Keys.F4);
                Open("KP med");
                foreach (var abbreviation in new[] { "kbp", "khr", "kbp", "" })
                {
                    Type("tbRemindersAbbreviationAdd", abbreviation);
                    Click("btnRemindersAdd");
                }
                var reminders = Find<DataGridView>("dgvRemindersAbbreviations");
                Assert.Equal(new[] { "kbp blood pressure", "khr " }, Rows(reminders));

                var lists = Find<ComboBox>("cmbRemindersList");
                lists.SelectedIndex = lists.FindStringExact("KP list");
                Call("CmbRemindersList_SelectionChangeCommitted", lists, System.EventArgs.Empty);
                Assert.Equal(new[] { "kbp blood pressure" }, Rows(reminders));
                lists.SelectedIndex = 0;
                Call("CmbRemindersList_SelectionChangeCommitted", lists, System.EventArgs.Empty);
                Type("tbRemindersSearch", "kh");
                Assert.Equal(new[] { "khr " }, Rows(reminders));
                Click("btnClearReminderSearch");

                Find<TabControl>("categoryAbbreviationTabControl").SelectedIndex = 1;
                foreach (var fullText in new[] { "", "treatment" })
                {
                    Type("tbOverridesAbbreviationAdd", "ktx");
                    Type("tbOverridesFullTextAdd", fullText);
                    Click("btnOverridesAdd");
                }
                var overrides = Find<DataGridView>("dgvOverridesAbbreviations");
                Edit(overrides, 1, "treatment plan");
                Assert.Equal("ktx treatment plan", category.Overrides.Items.Select(x => x.Abbreviation + " " + x.FullText).Last());

                // "->" moves khr to the overrides, "<-" moves ktx to the reminders, and X deletes kbp.
                Call("DgvRemindersAbbreviations_CellContentClick", reminders, new DataGridViewCellEventArgs(2, 1));
                Call("DgvOverridesAbbreviations_CellContentClick", overrides, new DataGridViewCellEventArgs(2, 1));
                Call("DgvRemindersAbbreviations_CellContentClick", reminders, new DataGridViewCellEventArgs(3, 0));

                Assert.Equal(new[] { "ktx" }, category.Reminders.Items.Select(x => x.Abbreviation));
                Assert.Equal(new[] { "kca cardiac arrest", "khr " }, category.Overrides.Items.Select(x => x.Abbreviation + " " + x.FullText));
                Pump(300);
                var saved = JObject.Parse(File.ReadAllText(Path.Combine(Workspace.Folder, "database.json")))["Categories"]["Items"].Single(x => (string)x["Name"] == "KP med");
                Assert.Equal(new[] { "ktx" }, saved["Reminders"]["Items"].Select(x => (string)x["Abbreviation"]));
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void CategoryIsExportedAndImportedAsNewOrInPlaceAfterAskingButNotFromOtherFiles()
        {
            Model.Categories.Add(new CategoryDomainModel("KP cardio")).Overrides.Add(new OverrideDomainModel { Abbreviation = "kca", FullText = "cardiac arrest", Name = "kca" });
            var file = Path.Combine(Workspace.Folder, "kp-cardio.json");
            var renamed = Path.Combine(Workspace.Folder, "kp-heart.json");
            var other = Path.Combine(Workspace.Folder, "kp-cardio.txt");
            try
            {
                Press(Keys.F4);
                Open("KP cardio");
                SaveAs("categorySaveFileDialog", file, () => Menu("tsmiExport"));
                File.WriteAllText(renamed, File.ReadAllText(file).Replace("KP cardio", "KP heart"));
                File.WriteAllText(other, "");
                Click("btnBack");

                Assert.Single(Import("categoryOpenFileDialog", other, DialogResult.OK));
                Assert.Empty(Import("categoryOpenFileDialog", renamed));
                Assert.Single(Import("categoryOpenFileDialog", file, DialogResult.Yes));
                Assert.Equal(new[] { "KP cardio", "KP heart" }, Buttons().Where(x => x.StartsWith("KP")).OrderBy(x => x));
                Assert.Equal("cardiac arrest", Model.Categories["KP heart"].Overrides.Items.Single().FullText);
                Assert.Single(Model.Categories.Items, x => x.Name == "KP cardio");
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void ScriptsAreCreatedUnlessNamelessOpenedUnlessPlayingAndDeletedAfterAsking()
        {
            try
            {
                Press(Keys.F6);
                foreach (var name in new[] { "", "KP one", "KP two" })
                {
                    Click("btnCreateScript");
                    Type("nameTextBox", name);
                    Click("createButton");
                }
                Assert.Equal(new[] { "KP one", "KP two" }, Buttons().Where(x => x.StartsWith("KP")));

                var two = Model.Scripts.Items.Single(x => x.Name == "KP two");
                two.IsActive = true;
                Assert.Single(Answer(() => Open("KP two"), DialogResult.OK));
                Assert.IsType<ScriptNavigationView>(Screen());
                two.IsActive = false;
                Open("KP two");
                Assert.True(two.IsInEditStatus);
                Answer(() => Click("btnDelete"), DialogResult.Yes);
                Assert.IsType<ScriptNavigationView>(Screen());

                Open("KP one");
                Click("btnBack");
                Assert.Equal(new[] { "KP one" }, Buttons().Where(x => x.StartsWith("KP")));
                Assert.False(Model.Scripts.Items.Single(x => x.Name == "KP one").IsInEditStatus);
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void ScriptLinesAreEditedAddedAndRemovedAndTheShortcodeIsSetUnlessEmptyOrUsed()
        {
            Model.Scripts.Add(new ScriptDomainModel { Id = 9001, Name = "KP used", Shortcode = "kpu" });
            var script = Model.Scripts.Add(new ScriptDomainModel { Id = 9002, Name = "KP lines", Shortcode = "" });
            var captioner = Keyboard() != KeyBindingModeType.Admin;
            try
            {
                Press(Keys.F6);
                Open("KP lines");
                foreach (var shortcode in new[] { "", "KPU", "kpl" })
                {
                    Type("tbShortcode", shortcode);
                    Click("btnShortcode");
                }
                Assert.Equal("kpl", script.Shortcode);

                if (captioner)
                    Tap(Keys.Q, Keys.ControlKey);
                var grid = Find<DataGridView>("linesDataGridView");
                Edit(grid, 0, "first");
                Tap(Keys.Return);
                Edit(grid, 1, "second");
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Tap(Keys.Return);
                Edit(grid, 1, "between");
                grid.CurrentCell = grid.Rows[2].Cells[1];
                Tap(Keys.Delete);

                Assert.Equal(new[] { "1 first", "2 between" }, script.Lines.Items.OrderBy(x => x.Id).Select(x => x.Id + " " + x.Text));
                Assert.Equal(new[] { "1 first", "2 between" }, Rows(grid));
            }
            finally
            {
                if (captioner)
                    Tap(Keys.Q, Keys.ControlKey);
                Clean();
            }
        }

        [Fact]
        public void ScriptIsExportedAndImportedAsNewOrInPlaceAfterAskingButNotFromOtherFiles()
        {
            Model.Scripts.Add(new ScriptDomainModel { Id = 9101, Name = "KP exported", Shortcode = "kpe" }).Lines.Add(new ScriptLineDomainModel { Id = 1, Text = "hello" });
            var file = Path.Combine(Workspace.Folder, "kp-script.json");
            var renamed = Path.Combine(Workspace.Folder, "kp-copy.json");
            var other = Path.Combine(Workspace.Folder, "kp-script.txt");
            try
            {
                Press(Keys.F6);
                Open("KP exported");
                SaveAs("scriptSaveFileDialog", file, () => Menu("tsmiScriptExport"));
                File.WriteAllText(renamed, File.ReadAllText(file).Replace("KP exported", "KP copy").Replace("kpe", "kpc").Replace("9101", "9102"));
                File.WriteAllText(other, "");
                Click("btnBack");

                Assert.Single(Import("scriptOpenFileDialog", other, DialogResult.OK));
                Assert.Empty(Import("scriptOpenFileDialog", renamed));
                Assert.Single(Import("scriptOpenFileDialog", file, DialogResult.Yes));
                Assert.Equal(new[] { "KP copy", "KP exported" }, Buttons().Where(x => x.StartsWith("KP")).OrderBy(x => x));
                var copy = Model.Scripts.Items.Single(x => x.Name == "KP copy");
                Assert.Equal("hello", copy.Lines.Items.Single().Text);
                Assert.False(copy.IsInEditStatus);
                Assert.Single(Model.Scripts.Items, x => x.Shortcode == "kpe");
            }
            finally
            {
                Clean();
            }
        }

        private static Control Screen()
        {
            var view = Workspace.Context.MainController.View;
            if (!view.Visible)
            {
                view.Show();
                Application.DoEvents();
            }
            return view.Areas[ViewAreaTypes.Left].Controls.Cast<Control>().Single();
        }

        private static T Find<T>(string name) where T : Control => (T)Screen().Controls.Find(name, true).Single();

        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        private static void Call(string handler, params object[] args) =>
            Screen().GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Screen(), args);

        /// <summary>
        /// Focus moves to the button first, as with a mouse click, so a text box's binding writes its
        /// text to the model.
        /// </summary>
        private static void Click(string name)
        {
            var button = Find<Button>(name);
            button.Focus();
            button.PerformClick();
        }

        private static void Type(string name, string text)
        {
            var box = Find<TextBox>(name);
            box.Focus();
            box.Text = text;
        }

        /// <summary>
        /// Types into a line's text cell and ends the edit, as leaving the cell does.
        /// </summary>
        private static void Edit(DataGridView grid, int row, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[1];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
            Pump(100);
        }

        private static void Menu(string name) => Field<ToolStripMenuItem>(Screen(), name).PerformClick();

        private static void Press(Keys key) =>
            Workspace.Context.Navigator.ProcessCommand(null, new CommandEventArgs { KeyboardShortcut = new KeyboardShortcut { KeyCode = key } });

        /// <summary>
        /// The names on the screen's button list, in order (the import renames the list control).
        /// </summary>
        private static IEnumerable<string> Buttons() => Controls(Screen()).OfType<ButtonList>().Single().Controls.Cast<Control>().Select(x => x.Text).Reverse();

        private static void Open(string name) => Controls(Screen()).OfType<ButtonList>().Single().Controls.Cast<Button>().Single(x => x.Text == name).PerformClick();

        private static IEnumerable<string> Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[0].Value + " " + x.Cells[1].Value);

        private static List<string> Import(string dialog, string file, params DialogResult[] answers)
        {
            Field<FileDialog>(Screen(), dialog).FileName = file;
            return Answer(() => Menu("tsmiImport"), answers.Prepend(DialogResult.OK).ToArray()).Skip(1).ToList();
        }

        private static void SaveAs(string dialog, string file, Action action)
        {
            Field<FileDialog>(Screen(), dialog).FileName = file;
            Answer(action, DialogResult.OK);
            Assert.True(File.Exists(file));
        }

        /// <summary>
        /// Answers in turn the dialogs the action opens, as its user would, and gives their titles. A
        /// file dialog takes the file name already set and is confirmed with its own button, once its
        /// file list is filled (Mono's dialog locks up when closed while it still reads the folder).
        /// </summary>
        private static List<string> Answer(Action action, params DialogResult[] answers)
        {
            var titles = new List<string>();
            var seen = new Dictionary<Form, int>();
            using var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && !(seen.TryGetValue(x, out var n) && n < 0));
                if (box == null)
                    return;
                var ok = Controls(box).OfType<Button>().FirstOrDefault(x => x.Text == "Open" || x.Text == "Save");
                seen[box] = seen.TryGetValue(box, out var ticks) ? ticks + 1 : 1;
                if (ok != null && seen[box] < 10)
                    return;
                seen[box] = -1;
                titles.Add(box.Text);
                if (ok != null)
                    box.BeginInvoke((Action)ok.PerformClick);
                else
                    box.DialogResult = answers[Math.Min(titles.Count, answers.Length) - 1];
            };
            timer.Start();
            action();
            return titles;
        }

        private static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(x => Controls(x).Prepend(x));

        private static void Pump(int milliseconds)
        {
            for (var end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end;)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        private static KeyBindingModeType Keyboard()
        {
            var m = new Message();
            Application.FilterMessage(ref m);
            Pump(300);
            return Model.Keyboards.Items[0].KeyboardModeType;
        }

        /// <summary>
        /// A key message as Mono posts it, through the application's message filters to the first
        /// stand-in keyboard.
        /// </summary>
        private static void Tap(Keys key, params Keys[] held)
        {
            foreach (var msg in new[] { 0x100, 0x101 })
            {
                foreach (var k in msg == 0x100 ? held.Append(key) : held.Prepend(key))
                {
                    var m = Message.Create(Workspace.Context.MainController.View.Handle, msg, (IntPtr)k, (IntPtr)((k == Keys.ControlKey ? 37 : 0) << 16));
                    Application.FilterMessage(ref m);
                }
            }
            Pump(100);
        }

        private static void Clean()
        {
            Press(Keys.F1);
            foreach (var category in Model.Categories.Items.Where(x => x.Name.StartsWith("KP")).ToList())
                Model.Categories.Items.Remove(category);
            foreach (var script in Model.Scripts.Items.Where(x => x.Name.StartsWith("KP")).ToList())
                Model.Scripts.Items.Remove(script);
            foreach (var list in Model.Lists.Items.Where(x => x.Name.StartsWith("KP")).ToList())
                Model.Lists.Items.Remove(list);
        }
    }
}
