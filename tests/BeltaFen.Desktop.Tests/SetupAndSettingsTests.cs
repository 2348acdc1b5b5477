/*
 * Drives the Setup and Settings screens of the shown main window through the static Ui helpers,
 * then reads results back from the shared Model and Workspace.Context.Session. Each test adds its
 * own captioners and lists named with an "SU" prefix, acts on controls by name and checks both the
 * grids and the domain objects. The private helpers at the end wrap the common steps. Captioners()
 * filters the shared model by the prefix, AddCaptioner and Edit take the add and edit paths, and
 * RemoveCaptioners deletes the prefixed captioners from model and session, saves and presses F1.
 * All tests share one window and one model, so every finally block puts back what its test
 * changed.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Extensions;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Settings;
using BeltaFen.Desktop.Views.Setup.EditCaptioner;
using BeltaFen.Desktop.Views.Setup.Navigation;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The Setup (F7) and Settings (F8) screens in the shown main window, used through their boxes,
    /// grids and dialogs as the navigator joins their controllers. Captioners and lists a test adds
    /// start with "SU" and are removed at its end; changed settings are put back.
    /// </summary>
    public class SetupAndSettingsTests
    {
        /// <summary>
        /// Covers what adding refuses and what in-grid editing does: the name cell rejects a taken
        /// name, a rename reaches the keyboard status filter's items, and the list cell sets
        /// ListName.
        /// </summary>
        [Fact]
        public void CaptionersAreAddedRenamedAndGivenAListButNeverWithAnEmptyOrTakenName()
        {
            // The list is added before the screen opens so the captioner's list cell can accept it
            // later; finally removes it again.
            Model.Lists.Add(new ListDomainModel("SU list"));
            try
            {
                OpenSetup();
                // The empty name and the second "SU Anna" are both expected to be refused, so
                // exactly two captioners result.
                foreach (var name in new[] { "", "SU Anna", "SU Bob", "SU Anna" })
                    AddCaptioner(name);
                Assert.Equal(new[] { "SU Anna", "SU Bob" }, Captioners().Select(x => x.Name));

                var bob = Row("dgvCaptioners", "SU Bob");
                // Renaming Bob to the name Anna already holds must leave both names as they were.
                bob.Cells[0].Value = "SU Anna";
                Assert.Equal(new[] { "SU Anna", "SU Bob" }, Captioners().Select(x => x.Name));
                bob.Cells[0].Value = "SU Bea";
                // The keyboard status filter lists captioners by name, so the rename to "SU Bea"
                // must show there too; the SU prefix leaves out captioners not made by the test.
                Assert.Equal(new[] { "SU Anna", "SU Bea" }, Find<ComboBox>("cmbKeyboardStatusFilter").Items.Cast<SetupNavigationKeyboardCaptionerFilterModel>().Select(x => x.Name).Where(x => x.StartsWith("SU")));
                bob.Cells[1].Value = "SU list";
                Assert.Equal(new[] { "SU Anna", "SU Bea" }, Captioners().Select(x => x.Name));
                // Last() is Bea because Captioners() keeps model order and Bob, now Bea, was added
                // second.
                Assert.Equal("SU list", Captioners().Last().ListName);
            }
            finally
            {
                // Runs even when an assertion fails, so the shared model never carries SU
                // captioners into the next test.
                RemoveCaptioners();
                Model.Lists.Remove("SU list");
            }
        }

        /// <summary>
        /// Checks the text search, list filter and status filter on the captioner grid, alone and
        /// combined.
        /// </summary>
        [Fact]
        public void CaptionersAreFilteredByTextListAndStatus()
        {
            Model.Lists.Add(new ListDomainModel("SU list"));
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                AddCaptioner("SU Bob");
                Row("dgvCaptioners", "SU Bob").Cells[1].Value = "SU list";

                // The search text "su" is lower case yet matches both SU names, and the search box
                // keeps focus while the grid filters.
                Type("tbSearchCaptioners", "su");
                Assert.True(Find<TextBox>("tbSearchCaptioners").Focused);
                Assert.Equal(new[] { "SU Anna", "SU Bob" }, Shown("dgvCaptioners"));
                Click("btnClearCaptionerSearch");
                // Only Bob was given "SU list", so the list filter leaves him alone in the grid.
                Pick("cmbListFilter", "SU list");
                Assert.Equal(new[] { "SU Bob" }, Shown("dgvCaptioners"));
                Click("btnClearCaptionerListFilter");
                Pick("cmbCaptionerStatusFilter", "Offline");
                // The expected names come from the model rather than a fixed list, since
                // captioners outside the test may be online or offline.
                Assert.Equal(Model.Captioners.Items.Where(x => x.OnlineStatus == OnlineStatusType.Offline).Select(x => x.Name), Shown("dgvCaptioners"));
                Pick("cmbCaptionerStatusFilter", "Online");
                Assert.Equal(Model.Captioners.Items.Where(x => x.OnlineStatus == OnlineStatusType.Online).Select(x => x.Name), Shown("dgvCaptioners"));
                // Online is still picked here, so text and status filters apply together and
                // nothing matches "SU none".
                Type("tbSearchCaptioners", "SU none");
                Assert.Empty(Shown("dgvCaptioners"));
                Click("btnClearCaptionerStatusFilter");
                // With "SU none" still in the search box, a newly added captioner that matches it
                // appears at once, so adding reapplies the current search.
                AddCaptioner("SU none yet");
                Assert.Equal(new[] { "SU none yet" }, Shown("dgvCaptioners"));
            }
            finally
            {
                RemoveCaptioners();
                Model.Lists.Remove("SU list");
            }
        }

        /// <summary>
        /// Goes through the edit screen: update changes name, list and status, the default
        /// captioner can't be deleted, and a delete also clears the session's copy.
        /// </summary>
        [Fact]
        public void EditChangesNameListAndStatusAndDeleteRefusesTheDefaultCaptioner()
        {
            Model.Lists.Add(new ListDomainModel("SU list"));
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                AddCaptioner("SU Bob");

                // Edit opens EditCaptionerView; tbName, cmbLists and cmbStatuses belong to that
                // screen.
                Edit("SU Anna");
                Type("tbName", "SU Anne");
                var lists = Find<ComboBox>("cmbLists");
                lists.SelectedItem = "SU list";
                // Setting SelectedItem in code doesn't raise SelectionChangeCommitted, so the
                // handler is called directly, as a user's pick would call it.
                Call("CmbLists_SelectionChangeCommitted", lists, System.EventArgs.Empty);
                // The new captioner is offline, and is brought online here.
                var statuses = Find<ComboBox>("cmbStatuses");
                Assert.True(statuses.Enabled);
                statuses.SelectedItem = OnlineStatusType.Online;
                Click("btnUpdate");
                // A successful update returns to the navigation screen.
                Assert.IsType<SetupNavigationView>(Screen());
                Assert.Equal(("SU Anne", "SU list", OnlineStatusType.Online), (Captioners().First().Name, Captioners().First().ListName, Captioners().First().OnlineStatus));

                // The one default captioner is refused: an information box is answered OK and the
                // edit screen stays open.
                Edit(Model.Captioners.Items.Single(x => x.IsDefault).Name);
                Assert.Equal(new[] { "Information" }, Answer(() => Click("btnDelete"), DialogResult.OK));
                Assert.IsType<EditCaptionerView>(Screen());
                Click("btnCancel");

                // After a restart the session holds its own copies of the captioners.
                Pump(0, () => Saved("session.json", Workspace.Context.Session));
                // The session's captioners are replaced by those read back from the saved file, so
                // the delete below must remove "SU Bob" from this separate collection as well.
                Workspace.Context.Session.Captioners = Serializer.Load<SessionDomainModel>("session.json").Captioners;
                Edit("SU Bob");
                // Deleting an ordinary captioner asks with a warning; Yes removes it from the
                // model and from the session.
                Assert.Equal(new[] { "Warning" }, Answer(() => Click("btnDelete"), DialogResult.Yes));
                Assert.Equal(new[] { "SU Anne" }, Captioners().Select(x => x.Name));
                Assert.Null(Workspace.Context.Session.Captioners["SU Bob"]);
            }
            finally
            {
                RemoveCaptioners();
                Model.Lists.Remove("SU list");
            }
        }

        /// <summary>
        /// Borrows the last detected keyboard, renames it, gives it to a test captioner and checks
        /// filtering, search focus and detection.
        /// </summary>
        [Fact]
        public void KeyboardsAreListedRenamedGivenToACaptionerFilteredAndDetected()
        {
            // FindKeyboards is run first so Model.Keyboards has a keyboard to borrow; its name and
            // captioner are kept for finally.
            FindKeyboards();
            var keyboard = Model.Keyboards.Items.Last();
            var (name, captioner) = (keyboard.Name, keyboard.KeyboardCaptionerName);
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                Row("dgvKeyboards", name).Cells[0].Value = "SU keyboard";
                Row("dgvKeyboards", "SU keyboard").Cells[1].Value = "SU Anna";
                Assert.Equal(("SU keyboard", "SU Anna"), (keyboard.Name, keyboard.KeyboardCaptionerName));
                // Giving a keyboard to a captioner puts that captioner online.
                Assert.Equal(OnlineStatusType.Online, Model.Captioners.Items.Single(x => x.Name == "SU Anna").OnlineStatus);

                Pick("cmbKeyboardStatusFilter", "SU Anna");
                Assert.Equal(new[] { "SU keyboard" }, Shown("dgvKeyboards"));
                Click("btnClearKeyboardStatusFilter");
                // The grid holds a current cell while text is typed, and the search box must still
                // keep focus.
                Find<DataGridView>("dgvKeyboards").CurrentCell = Row("dgvKeyboards", "SU keyboard").Cells[0];
                Type("tbSearchKeyboards", "SU key");
                Assert.True(Find<TextBox>("tbSearchKeyboards").Focused);
                Click("btnClearKeyboardSearch");
                Click("btnDetectKeyboards");
                // After detection the grid shows every keyboard in model order, and the renamed
                // one is still among them.
                Assert.Equal(Model.Keyboards.Items.Select(x => x.Name), Shown("dgvKeyboards"));
                Assert.Contains("SU keyboard", Shown("dgvKeyboards"));
            }
            finally
            {
                // The captioner is set back first, while the row is still found under the current
                // name, and the rename comes last.
                Row("dgvKeyboards", keyboard.Name).Cells[1].Value = captioner;
                Row("dgvKeyboards", keyboard.Name).Cells[0].Value = name;
                RemoveCaptioners();
            }
        }

        /// <summary>
        /// Detection fills one monitor row per screen Windows reports, identification shows a form
        /// per monitor, and the area cell sets ActiveAreaId.
        /// </summary>
        [Fact]
        public void MonitorsAreDetectedIdentifiedAndCaptionersGetAnArea()
        {
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                Click("btnDetectMonitors");
                Assert.Equal(System.Windows.Forms.Screen.AllScreens.Length, Find<DataGridView>("dgvMonitors").Rows.Count);
                Click("btnIdentifyMonitors");
                // Identification must leave a visible open form named "1".
                Assert.Contains(Application.OpenForms.Cast<Form>(), x => x.Name == "1" && x.Visible);

                // The area cell writes straight into the captioner's ActiveAreaId.
                Row("dgvCaptionerAreas", "SU Anna").Cells[1].Value = 3;
                Assert.Equal(3, Model.Captioners.Items.Single(x => x.Name == "SU Anna").ActiveAreaId);
            }
            finally
            {
                RemoveCaptioners();
            }
        }

        /// <summary>
        /// Picks in the area grid's combo editor change ActiveAreaId at once, and the caption areas
        /// are rebuilt from the result.
        /// </summary>
        [Fact]
        public void AreasPickedOneAfterTheOtherInTheGridRebuildTheCaptionAreas()
        {
            FindKeyboards();
            var keyboard = Model.Keyboards.Items.Last();
            // Keeps the keyboard's captioner and Captioner 1's area for finally; the test needs a
            // captioner named "Captioner 1".
            var (captioner, area) = (keyboard.KeyboardCaptionerName, Model.Captioners["Captioner 1"].ActiveAreaId);
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                // Giving Anna a keyboard brings her online, as the keyboard test checks, so she
                // takes part in the areas.
                Row("dgvKeyboards", keyboard.Name).Cells[1].Value = "SU Anna";
                Row("dgvCaptionerAreas", "SU Anna").Cells[1].Value = 3;
                Row("dgvCaptionerAreas", "Captioner 1").Cells[1].Value = 1;

                // Entered one after the other and left without a pick, the cells keep their areas.
                var grid = Find<DataGridView>("dgvCaptionerAreas");
                // Moving the current cell opens each cell's combo editor; leaving without a pick
                // must not reset the value, so the areas stay 1 and 3.
                foreach (var name in new[] { "Captioner 1", "SU Anna", "Captioner 1" })
                    grid.CurrentCell = Row("dgvCaptionerAreas", name).Cells[1];
                Assert.Equal((1, 3), (Model.Captioners["Captioner 1"].ActiveAreaId, Model.Captioners["SU Anna"].ActiveAreaId));

                // As from the keyboard: "2" in Captioner 1's cell, Return moves down, "2" again.
                foreach (var name in new[] { "Captioner 1", "SU Anna" })
                {
                    grid.CurrentCell = Row("dgvCaptionerAreas", name).Cells[1];
                    var box = (ComboBox)grid.EditingControl;
                    // The pick commits without leaving the cell, since Anna's value is already 2
                    // after the loop ends on her row.
                    box.SelectedIndex = box.FindStringExact("2");
                }
                // Waits for the rebuild; with both captioners on area 2, a single area with id 2
                // remains.
                Pump(0, () => Areas().Select(x => x.AreaId).SequenceEqual(new[] { 2 }));

                Assert.Equal((2, 2), (Model.Captioners["Captioner 1"].ActiveAreaId, Model.Captioners["SU Anna"].ActiveAreaId));
                Assert.Equal(new[] { 2 }, Areas().Select(x => x.AreaId));
            }
            finally
            {
                // Restores the keyboard's captioner and Captioner 1's area before the test
                // captioners are removed.
                Row("dgvKeyboards", keyboard.Name).Cells[1].Value = captioner;
                Row("dgvCaptionerAreas", "Captioner 1").Cells[1].Value = area;
                RemoveCaptioners();
                // The areas are rebuilt after a pause: the next test types into them.
                AreaShown();
            }
        }

        /// <summary>
        /// Changes colours through their dialogs, then font, footer and second-screen frame through
        /// their controls, checking that each lands in the settings at once.
        /// </summary>
        [Fact]
        public void ColoursFontFooterAndSecondScreenFrameAreSavedAndShown()
        {
            var settings = Model.Settings;
            var app = settings.ApplicationSettings;
            // Snapshots the values the test changes so finally can assign them back as tuples.
            var before = (app.BackgroundColor, app.ForegroundColor, app.FrameColor, app.FontName, app.FontWeight, app.ShowFooter);
            var frame = (settings.SessionSettings.SecondaryScreenFrameWidth, settings.SessionSettings.SecondaryScreenFrameLocationX);
            try
            {
                Press(Keys.F8);
                foreach (var (button, dialog, color) in new[] { ("btnBackgroundColor", "applicationSettingsBackgroundColorDialog", Color.Navy), ("btnForegroundColor", "applicationSettingsForegroundColorDialog", Color.Yellow), ("btnFrameColor", "applicationSettingsFrameColorDialog", Color.Red) })
                {
                    // The view's dialog is preset to the colour, so answering OK to the dialog the
                    // button opens applies that colour.
                    Field<ColorDialog>(Screen(), dialog).Color = color;
                    Answer(() => Click(button), DialogResult.OK);
                }
                Assert.Equal((Color.Navy, Color.Yellow, Color.Red), (app.BackgroundColor, app.ForegroundColor, app.FrameColor));

                // A family other than the one the list is at, as picking that one changes nothing.
                var shown = (FontFamily)Field<BindingSource>(Screen(), "fontFamilyNamesBindingSource").Current;
                // Takes the last installed family whose name differs from the binding source's
                // current one, so the pick is a real change.
                var font = FontFamily.Families.Last(f => f.Name != shown.Name).Name;
                Pick("cbFontName", font);
                // The size box writes to FontWeight, as the assertion below expects.
                Find<NumericUpDown>("nudFontSize").Value = 30;
                Find<CheckBox>("showFooter").Checked = !before.ShowFooter;
                Assert.Equal((font, 30, !before.ShowFooter), (app.FontName, app.FontWeight, app.ShowFooter));

                Slide("trackBarHSize", 40);
                Slide("trackBarHPosition", 10);
                Assert.Equal((40, 10), (settings.SessionSettings.SecondaryScreenFrameWidth, settings.SessionSettings.SecondaryScreenFrameLocationX));
                // The changed values must still leave the settings model valid.
                Assert.True(((SettingsView)Screen()).Model.IsValid);
            }
            finally
            {
                (app.BackgroundColor, app.ForegroundColor, app.FrameColor, app.FontName, app.FontWeight, app.ShowFooter) = before;
                (settings.SessionSettings.SecondaryScreenFrameWidth, settings.SessionSettings.SecondaryScreenFrameLocationX) = frame;
                // Saves the restored values so the stored settings also return to their earlier
                // state.
                Model.Save();
            }
        }

        /// <summary>
        /// Checks the language choices, then that monitor types are listed in Norwegian and that
        /// picking a Norwegian text sets the ScreenType.
        /// </summary>
        [Fact]
        public void LanguagesAreOfferedAndMonitorTypesReadAndWorkInNorwegian()
        {
            // The second screen's type and the UI culture are kept so finally can restore them.
            var second = SecondScreen();
            var type = second.ScreenType;
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Press(Keys.F8);
                Assert.Equal(new[] { "English", "Norsk" }, Find<ComboBox>("cbLanguage").Items.Cast<string>());

                // Setup is opened after the culture change, so its monitor type list is built with
                // the Norwegian texts.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("no");
                OpenSetup();
                var types = (BindingSource)((DataGridViewComboBoxColumn)Find<DataGridView>("dgvMonitors").Columns["MonitorType"]).DataSource;
                Assert.Equal(new[] { "Ubrukt", "Primær", "Sekundærs" }, types.List.Cast<SetupNavigationScreenStatusModel>().Select(x => x.MonitorTypeString));
                // The cell takes the shown text and maps it back to the ScreenType value.
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Sekundærs";
                Assert.Equal(ScreenType.Secondary, second.ScreenType);
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Ubrukt";
                Assert.Equal(ScreenType.Unused, second.ScreenType);
            }
            finally
            {
                // Culture and type are restored before F1 leaves the screen.
                Thread.CurrentThread.CurrentUICulture = culture;
                second.ScreenType = type;
                Press(Keys.F1);
            }
        }

        [Fact]
        public void NewSessionPinIsWrittenToTheConfigAndShown()
        {
            Press(Keys.F8);
            var before = Model.SessionPin;

            // A new pin must differ from the old one and appear in three places at once: the
            // model, the exe config's "sessionPin" setting and the label.
            Click("btnGeneratePin");

            Assert.NotEqual(before, Model.SessionPin);
            Assert.Equal(Model.SessionPin, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["sessionPin"].Value);
            Assert.Equal(Model.SessionPin, Find<Label>("lblSessionPinValue").Text);
        }

        /// <summary>
        /// A hardcoded key can't be bound, while another binding takes the next key pressed in the
        /// capture form and the model then resolves that key to it.
        /// </summary>
        [Fact]
        public void HardcodedKeysAreRefusedAndAnotherBindingTakesTheNextKeyAndActsOnIt()
        {
            FindKeyboards();
            Press(Keys.F8);
            var grid = Find<PropertyGrid>("pgKeyBindings");
            // The key binding grid sits on its own tab; selecting the tab and pumping lets it lay
            // out its items before they are enumerated.
            Find<TabControl>("tabSettings").SelectedTab = (TabPage)grid.Parent;
            Pump(100);
            // Finds a grid row by the name of the property it shows; Single fails if the name is
            // missing or repeated.
            GridItem Item(string name) => grid.EnumerateAllItems().Single(x => x.PropertyDescriptor?.Name == name);
            var mode = Model.Keyboards.Items[0].KeyboardModeType;
            try
            {
                // Selecting F1, a hardcoded key, brings an information box instead of the capture
                // form.
                Assert.Equal(new[] { "Information" }, Answer(() => grid.SelectedGridItem = Item("F1"), DialogResult.OK));

                // The timer starts before the selection and polls every 50 ms; once hotKeyForm is
                // visible it stops itself and taps Insert, so the key is sent only once.
                using var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    if (SettingsView.hotKeyForm?.Visible != true)
                        return;
                    timer.Stop();
                    Tap(50, Keys.Insert);
                };
                timer.Start();
                grid.SelectedGridItem = Item("AddToEvents");

                Assert.Equal("Insert", ((KeyBindingModel)grid.SelectedObject).AddToEvents);
                // In admin mode, Insert now resolves to the AddToEvents binding.
                Assert.Equal(KeyBindingType.AddToEvents, Model.GetKeyBindingByCommandAndKeyBindingModeType(new KeyboardShortcut { KeyCode = Keys.Insert }, KeyBindingModeType.Admin).Name);
            }
            finally
            {
                // Sets AddToEvents back to F11, restores the keyboard's mode and saves.
                Model.KeyBindings.Single(x => x.Name == KeyBindingType.AddToEvents).KeyboardShortcut = new KeyboardShortcut { KeyCode = Keys.F11 };
                Model.Keyboards.Items[0].KeyboardModeType = mode;
                Model.Save();
            }
        }

        /// <summary>
        /// Every captioner the tests made, found by the "SU" prefix; no other captioner should
        /// start with it.
        /// </summary>
        private static IEnumerable<CaptionerDomainModel> Captioners() => Model.Captioners.Items.Where(x => x.Name.StartsWith("SU"));

        /// <summary>
        /// Types the name into the add box and clicks add; the pause lets the grid refresh before
        /// the next step.
        /// </summary>
        private static void AddCaptioner(string name)
        {
            Type("tbCaptionerAdd", name);
            Click("addCaptionerButton");
            Pump(100);
        }

        /// <summary>
        /// Makes the row's third cell current and calls the grid's content-click handler with that
        /// cell, as a click on it would, to open the edit screen.
        /// </summary>
        private static void Edit(string captioner)
        {
            var grid = Find<DataGridView>("dgvCaptioners");
            var row = Row("dgvCaptioners", captioner);
            grid.CurrentCell = row.Cells[2];
            Call("CellContent_Click_ActivateEditCaptionerForm", grid, new DataGridViewCellEventArgs(2, row.Index));
            Assert.IsType<EditCaptionerView>(Screen());
        }

        /// <summary>
        /// ToList copies the matches first, since removing from Items while the Where enumerates it
        /// would change the collection under it; each captioner also leaves the session by name
        /// before saving and pressing F1.
        /// </summary>
        private static void RemoveCaptioners()
        {
            foreach (var captioner in Captioners().ToList())
            {
                Model.Captioners.Items.Remove(captioner);
                Workspace.Context.Session.Captioners.Remove(captioner.Name);
            }
            Model.Save();
            Press(Keys.F1);
        }

        /// <summary>
        /// Clicks as Ui.Click does, then lets the screen settle.
        /// </summary>
        private static void Click(string name)
        {
            // Ui.Click is named in full because this method shadows it.
            Ui.Click(name);
            Pump(100);
        }

        /// <summary>
        /// Column 0 of the visible rows; rows whose first cell holds no value, such as a new-row
        /// line, are left out.
        /// </summary>
        private static IEnumerable<string> Shown(string grid) =>
            Find<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Where(x => x.Visible).Select(x => (string)x.Cells[0].Value).Where(x => x != null).ToList();

        /// <summary>
        /// FindStringExact returns -1 when no item matches, which clears the selection.
        /// </summary>
        private static void Pick(string name, string text)
        {
            var box = Find<ComboBox>(name);
            box.SelectedIndex = box.FindStringExact(text);
        }
    }
}
