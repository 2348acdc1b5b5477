/*
 * Works the Categories and Scripts screens of the running main window through the shared Ui
 * helpers, then checks the result on screen, in the shared Model and, for saves, in database.json.
 * Every test seeds or creates its entries and ends in a finally block that calls Clean, so a
 * failed assert still leaves the Model as the other tests expect. Dialogs are driven by Answer,
 * which runs an action while giving the listed results to the boxes it raises; its returned
 * collection is counted as the boxes that appeared. Handlers that only a user's change raises are
 * invoked by name through Call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Category.Main;
using BeltaFen.Desktop.Views.Category.Navigation;
using BeltaFen.Desktop.Views.Script.Main;
using BeltaFen.Desktop.Views.Script.Navigation;
using Newtonsoft.Json.Linq;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The Categories (F4) and Scripts (F6) screens in the shown main window, used through their
    /// buttons, boxes, grids, menus and dialogs as the navigator joins their controllers. Names a
    /// test makes start with "KP" and are removed at its end.
    /// </summary>
    public class CategoryAndScriptTests
    {
        /// <summary>
        /// Four creates run through the same dialog: the empty name and the second "KP one" are
        /// refused, so only two buttons appear, in the order they were made.
        /// </summary>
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

                // Opening shows the category's own screen; the delete answered No must leave that
                // screen in place, the one answered Yes must delete and return to the category
                // buttons.
                Open("KP two");
                Assert.Equal("KP two", Find<Label>("lbCategoryName").Text);
                Answer(() => Click("btnDelete"), DialogResult.No);
                Assert.IsType<CategoryView>(Screen());
                Answer(() => Click("btnDelete"), DialogResult.Yes);
                Assert.IsType<CategoryNavigationView>(Screen());
                // The Model is checked as well as the buttons, so the delete must reach the data
                // and not just the view.
                Assert.Equal(new[] { "KP one" }, Model.Categories.Items.Select(x => x.Name).Where(x => x.StartsWith("KP")));
            }
            finally
            {
                // Runs even when an assert fails, so later tests never meet the entries made here.
                Clean();
            }
        }

        [Fact]
        public void RemindersAndOverridesAreAddedFilteredEditedMovedAndDeleted()
        {
            // The reminder kbp later takes its text from this list's first ShortForms preset; khr
            // matches no list, so its row shows an empty text and reads "khr " in Rows.
            Model.Lists.Add(new ListDomainModel("KP list")).SubLists["ShortForms"].Presets.Items[0].Abbreviations.Add(new AbbreviationDomainModel { Abbreviation = "kbp", FullText = "blood pressure" });
            // The category starts with one override, kca, so the overrides grid already has a row
            // 0 before the adds below.
            var category = Model.Categories.Add(new CategoryDomainModel("KP med"));
            category.Overrides.Add(new OverrideDomainModel { Abbreviation = "kca", FullText = "cardiac arrest", Name = "kca" });
            try
            {
                Press(Keys.F4);
                Open("KP med");
                // The second kbp and the empty abbreviation are refused, leaving two reminders in
                // the order typed.
                foreach (var abbreviation in new[] { "kbp", "khr", "kbp", "" })
                {
                    Type("tbRemindersAbbreviationAdd", abbreviation);
                    Click("btnRemindersAdd");
                }
                var reminders = Find<DataGridView>("dgvRemindersAbbreviations");
                Assert.Equal(new[] { "kbp blood pressure", "khr " }, Rows(reminders));

                var lists = Find<ComboBox>("cmbRemindersList");
                // Setting SelectedIndex from code does not raise SelectionChangeCommitted in
                // WinForms, so the handler is called by name; with KP list picked only the
                // reminders found in it stay.
                lists.SelectedIndex = lists.FindStringExact("KP list");
                Call("CmbRemindersList_SelectionChangeCommitted", lists, System.EventArgs.Empty);
                Assert.Equal(new[] { "kbp blood pressure" }, Rows(reminders));
                // Going back to the first entry shows every reminder again, which the search for
                // kh needs in order to find khr.
                lists.SelectedIndex = 0;
                Call("CmbRemindersList_SelectionChangeCommitted", lists, System.EventArgs.Empty);
                Type("tbRemindersSearch", "kh");
                Assert.Equal(new[] { "khr " }, Rows(reminders));
                // Clearing the search restores both reminder rows before the overrides tab is
                // used.
                Click("btnClearReminderSearch");

                Find<TabControl>("categoryAbbreviationTabControl").SelectedIndex = 1;
                // Both adds use ktx and together leave one ktx row after kca, at row 1, which the
                // edit below changes.
                foreach (var fullText in new[] { "", "treatment" })
                {
                    Type("tbOverridesAbbreviationAdd", "ktx");
                    Type("tbOverridesFullTextAdd", fullText);
                    Click("btnOverridesAdd");
                }
                var overrides = Find<DataGridView>("dgvOverridesAbbreviations");
                Edit(overrides, 1, "treatment plan");
                // The Model's last override is read, so the grid edit must have been written back
                // to the category.
                Assert.Equal("ktx treatment plan", category.Overrides.Items.Select(x => x.Abbreviation + " " + x.FullText).Last());
                // Saved entries, the edited one too, show no error: each abbreviation matches only itself.
                Assert.All(reminders.Rows.Cast<DataGridViewRow>().Concat(overrides.Rows.Cast<DataGridViewRow>()), x => Assert.Null(x.Cells[4].Value));
                // The edit's save is written; the moves and the delete below reach database.json by themselves.
                Pump(0, () => Saved("database.json", Model));

                // "->" moves khr to the overrides, "<-" moves ktx to the reminders, each from a searched row, and X deletes kbp.
                Type("tbRemindersSearch", "kh");
                // Column 2 is the "->" cell; after the search for kh, row 0 of the reminders is
                // khr.
                Call("DgvRemindersAbbreviations_CellContentClick", reminders, new DataGridViewCellEventArgs(2, 0));
                // The first row is current: under Mono a search that leaves fewer rows than the current one's place throws.
                overrides.CurrentCell = overrides.Rows[0].Cells[0];
                Type("tbOverridersSearch", "kt");
                // After the search for kt, row 0 of the overrides is ktx, and column 2 is its "<-"
                // cell.
                Call("DgvOverridesAbbreviations_CellContentClick", overrides, new DataGridViewCellEventArgs(2, 0));
                // Column 3 is the X cell, here acting on kbp.
                Call("DgvRemindersAbbreviations_CellContentClick", reminders, new DataGridViewCellEventArgs(3, 0));

                // ktx moved in while khr moved out and kbp was deleted, so ktx is the only
                // reminder; khr keeps its empty text among the overrides.
                Assert.Equal(new[] { "ktx" }, category.Reminders.Items.Select(x => x.Abbreviation));
                Assert.Equal(new[] { "kca cardiac arrest", "khr " }, category.Overrides.Items.Select(x => x.Abbreviation + " " + x.FullText));
                Pump(0, () => Saved("database.json", Model));
                // The saved file is parsed as raw JSON and the category found by name, so the
                // check does not rely on the Model's own loading.
                var saved = JObject.Parse(File.ReadAllText(Path.Combine(Workspace.Folder, "database.json")))["Categories"]["Items"].Single(x => (string)x["Name"] == "KP med");
                Assert.Equal(new[] { "ktx" }, saved["Reminders"]["Items"].Select(x => (string)x["Abbreviation"]));
            }
            finally
            {
                Clean();
            }
        }

        /// <summary>
        /// KP gone's ShortForms points at a preset that does not exist; the reminder lookup must
        /// step past that list and still find kbp in the Events sub-list of KP list.
        /// </summary>
        [Fact]
        public void RemindersTakeTheirTextPastAListWhoseActivePresetIsGone()
        {
            var gone = Model.Lists.Add(new ListDomainModel("KP gone"));
            gone.SubLists["ShortForms"].ActivePresetName = "KP none";
            Model.Lists.Add(new ListDomainModel("KP list")).SubLists["Events"].Presets.Items[0].Abbreviations.Add(new AbbreviationDomainModel { Abbreviation = "kbp", FullText = "blood pressure" });
            // kxx is seeded as a reminder without text and kyy is in no list, so both show an
            // empty text; the seeded reminder stays first and the adds follow in order.
            Model.Categories.Add(new CategoryDomainModel("KP med")).Reminders.Add(new ReminderDomainModel { Abbreviation = "kxx", Name = "kxx" });
            try
            {
                Press(Keys.F4);
                Open("KP med");
                foreach (var abbreviation in new[] { "kyy", "kbp" })
                {
                    Type("tbRemindersAbbreviationAdd", abbreviation);
                    Click("btnRemindersAdd");
                }
                Assert.Equal(new[] { "kxx ", "kyy ", "kbp blood pressure" }, Rows(Find<DataGridView>("dgvRemindersAbbreviations")));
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
                // SaveAs gives the save dialog this path and runs the export menu item, so the
                // file holds KP cardio with its kca override.
                SaveAs("categorySaveFileDialog", file, () => Menu("tsmiExport"));
                // The copy differs only in the name, so importing it must add a second category
                // rather than touch KP cardio.
                File.WriteAllText(renamed, File.ReadAllText(file).Replace("KP cardio", "KP heart"));
                File.WriteAllText(other, "");
                // Import is offered on the navigation screen, so the test goes back before using
                // it.
                Click("btnBack");

                // A .txt file is refused with one box, answered OK, and adds nothing.
                Assert.Single(Import("categoryOpenFileDialog", other, DialogResult.OK));
                // A name not yet used imports at once with no box.
                Assert.Empty(Import("categoryOpenFileDialog", renamed));
                // The original name is taken: one question, answered Yes, replaces KP cardio in
                // place, so only one KP cardio exists afterwards.
                Assert.Single(Import("categoryOpenFileDialog", file, DialogResult.Yes));
                Assert.Equal(new[] { "KP cardio", "KP heart" }, Buttons().Where(x => x.StartsWith("KP")).OrderBy(x => x));
                // The renamed copy carries the override's text across.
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
                // The empty name is refused, so only KP one and KP two are made.
                foreach (var name in new[] { "", "KP one", "KP two" })
                {
                    Click("btnCreateScript");
                    Type("nameTextBox", name);
                    Click("createButton");
                }
                Assert.Equal(new[] { "KP one", "KP two" }, Buttons().Where(x => x.StartsWith("KP")));

                var two = Model.Scripts.Items.Single(x => x.Name == "KP two");
                // An active script may not be opened: one box appears, answered OK, and the
                // navigation screen stays.
                two.IsActive = true;
                Assert.Single(Answer(() => Open("KP two"), DialogResult.OK));
                Assert.IsType<ScriptNavigationView>(Screen());
                two.IsActive = false;
                // Opening puts the script in edit status, which Back clears again, as checked for
                // KP one below.
                Open("KP two");
                Assert.True(two.IsInEditStatus);
                // Yes deletes the opened script and returns to the navigation screen.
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
            // Fixed ids keep these scripts apart from the program's own; kpu is the shortcode the
            // second attempt below collides with.
            Model.Scripts.Add(new ScriptDomainModel { Id = 9001, Name = "KP used", Shortcode = "kpu" });
            var script = Model.Scripts.Add(new ScriptDomainModel { Id = 9002, Name = "KP lines", Shortcode = "" });
            // With a keyboard in a mode other than Admin, Ctrl+Q is tapped before the grid is used
            // and tapped again in finally.
            var captioner = Keyboard() != KeyBindingModeType.Admin;
            try
            {
                Press(Keys.F6);
                Open("KP lines");
                var errors = new List<string>();
                // The three tries give one error each in turn: empty, taken and none. KPU is
                // refused against kpu, so the used-shortcode check ignores case; the error is read
                // from the view's model after every click.
                foreach (var shortcode in new[] { "", "KPU", "kpl" })
                {
                    Type("tbShortcode", shortcode);
                    Click("btnShortcode");
                    errors.Add(((ScriptMainView)Screen()).Model.Error);
                }
                Assert.Equal("kpl", script.Shortcode);
                Assert.Equal(new[] { "The shortcode must not be empty.", "This shortcode is already used by another script.", null }, errors);

                if (captioner)
                    Tap(100, Keys.Q, Keys.ControlKey);
                var grid = Find<DataGridView>("linesDataGridView");
                // Return after each edit gives the grid the next row to type into; the Return on
                // row 0 inserts the line that becomes "between", ahead of "second".
                Edit(grid, 0, "first");
                Tap(100, Keys.Return);
                Edit(grid, 1, "second");
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Tap(100, Keys.Return);
                // The edit ends by moving up a row, where Delete then acts; the inserted line
                // stays before the line it was inserted before.
                Edit(grid, 1, "between", 0);
                Tap(100, Keys.Delete);

                // With "first" deleted, the remaining lines are numbered 1 and 2 in grid order,
                // checked in the Model and in the grid alike.
                Assert.Equal(new[] { "1 between", "2 second" }, script.Lines.Items.OrderBy(x => x.Id).Select(x => x.Id + " " + x.Text));
                Assert.Equal(new[] { "1 between", "2 second" }, Rows(grid));
            }
            finally
            {
                // Taps Ctrl+Q only when it was tapped before the grid was used.
                if (captioner)
                    Tap(100, Keys.Q, Keys.ControlKey);
                Clean();
            }
        }

        [Fact]
        public void ScriptIsExportedAndImportedAsNewUnderAFreeIdOrInPlaceAfterAskingButNotFromOtherFiles()
        {
            // The script has a fixed id, the shortcode kpe and one line "hello", all carried by
            // the exported file.
            Model.Scripts.Add(new ScriptDomainModel { Id = 9101, Name = "KP exported", Shortcode = "kpe" }).Lines.Add(new ScriptLineDomainModel { Id = 1, Text = "hello" });
            var file = Path.Combine(Workspace.Folder, "kp-script.json");
            var renamed = Path.Combine(Workspace.Folder, "kp-copy.json");
            var again = Path.Combine(Workspace.Folder, "kp-again.json");
            var twin = Path.Combine(Workspace.Folder, "kp-twin.json");
            var other = Path.Combine(Workspace.Folder, "kp-script.txt");
            try
            {
                Press(Keys.F6);
                Open("KP exported");
                SaveAs("scriptSaveFileDialog", file, () => Menu("tsmiScriptExport"));
                // All copies come from the same export: this one changes name and shortcode,
                // "again" only the name, and "twin" is "again" with another shortcode.
                File.WriteAllText(renamed, File.ReadAllText(file).Replace("KP exported", "KP copy").Replace("kpe", "kpc"));
                File.WriteAllText(again, File.ReadAllText(file).Replace("KP exported", "KP again"));
                File.WriteAllText(twin, File.ReadAllText(again).Replace("kpe", "kpt"));
                File.WriteAllText(other, "");
                Click("btnBack");

                // The .txt file is refused with one box answered OK.
                Assert.Single(Import("scriptOpenFileDialog", other, DialogResult.OK));
                // KP copy, with shortcode kpc, is added with no question.
                Assert.Empty(Import("scriptOpenFileDialog", renamed));
                // KP again keeps kpe, so one question comes; Yes replaces KP exported in place,
                // which is why no KP exported button and only one kpe remain.
                Assert.Single(Import("scriptOpenFileDialog", again, DialogResult.Yes));
                // A new script named as another one is added beside it.
                Assert.Empty(Import("scriptOpenFileDialog", twin));
                // Two KP again buttons: the replaced script and the twin added beside it.
                Assert.Equal(new[] { "KP again", "KP again", "KP copy" }, Buttons().Where(x => x.StartsWith("KP")).OrderBy(x => x));
                Click("btnCreateScript");
                Type("nameTextBox", "KP new");
                Click("createButton");
                // The three imported scripts and the new one hold four distinct ids, though every
                // file carried the exported script's id.
                Assert.Equal(4, Model.Scripts.Items.Where(x => x.Name.StartsWith("KP")).Select(x => x.Id).Distinct().Count());
                var copy = Model.Scripts.Items.Single(x => x.Name == "KP copy");
                Assert.Equal("hello", copy.Lines.Items.Single().Text);
                // An imported script is not in edit status until it is opened.
                Assert.False(copy.IsInEditStatus);
                Assert.Single(Model.Scripts.Items, x => x.Shortcode == "kpe");
                Open("KP copy");
                Assert.True(copy.IsInEditStatus);
            }
            finally
            {
                Clean();
            }
        }

        /// <summary>
        /// Types into a line's text cell and ends the edit, as leaving the cell does, or by moving to
        /// the script line given, then waits until the script's grid is bound again to its lines.
        /// </summary>
        private static void Edit(DataGridView grid, int row, string text, int moveTo = -1)
        {
            // The binding source is read only when the edit ends by a move, the only case that
            // waits for a rebinding; its present data source is kept to see the change.
            var lines = moveTo < 0 ? null : Field<BindingSource>(Screen(), "linesBindingSource");
            var shown = lines?.DataSource;
            grid.CurrentCell = grid.Rows[row].Cells[1];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // EndEdit commits without leaving the cell; a move commits by leaving it, as a user
            // would.
            if (moveTo < 0)
                grid.EndEdit();
            else
                grid.CurrentCell = grid.Rows[moveTo].Cells[1];
            // Without a move the condition is true at once; with one, the wait lasts until the
            // view has bound a new data source to the lines.
            Pump(100, () => lines == null || lines.DataSource != shown);
        }

        /// <summary>
        /// Joins the first two cells of each row with a space, so a row with an empty second cell
        /// reads as "khr ".
        /// </summary>
        private static IEnumerable<string> Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[0].Value + " " + x.Cells[1].Value);

        private static List<string> Import(string dialog, string file, params DialogResult[] answers)
        {
            Field<FileDialog>(Screen(), dialog).FileName = file;
            // The first box raised is the open file dialog, so OK is put ahead of the caller's
            // answers and that box is skipped; the list returned holds only the boxes that
            // followed.
            return Answer(() => Menu("tsmiImport"), answers.Prepend(DialogResult.OK).ToArray()).Skip(1).ToList();
        }

        private static void Clean()
        {
            // Moves to the File screen first, so no category or script screen stays open on
            // entries about to be removed.
            Press(Keys.F1);
            // ToList copies the matches before removing, since Items is changed inside the loop.
            foreach (var category in Model.Categories.Items.Where(x => x.Name.StartsWith("KP")).ToList())
                Model.Categories.Items.Remove(category);
            foreach (var script in Model.Scripts.Items.Where(x => x.Name.StartsWith("KP")).ToList())
                Model.Scripts.Items.Remove(script);
            foreach (var list in Model.Lists.Items.Where(x => x.Name.StartsWith("KP")).ToList())
                Model.Lists.Items.Remove(list);
        }
    }
}
