using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Extensions;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.Settings;
using BeltaFen.Desktop.Views.Setup.EditCaptioner;
using BeltaFen.Desktop.Views.Setup.Navigation;
using Xunit;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The Setup (F7) and Settings (F8) screens in the shown main window, used through their boxes,
    /// grids and dialogs as the navigator joins their controllers. Captioners and lists a test adds
    /// start with "SU" and are removed at its end; changed settings are put back.
    /// </summary>
    public class SetupAndSettingsTests
    {
        private static MainDomainModel Model => Workspace.Context.Model;

        [Fact]
        public void CaptionersAreAddedRenamedAndGivenAListButNeverWithAnEmptyOrTakenName()
        {
            Model.Lists.Add(new ListDomainModel("SU list"));
            try
            {
                OpenSetup();
                foreach (var name in new[] { "", "SU Anna", "SU Bob", "SU Anna" })
                    AddCaptioner(name);
                Assert.Equal(new[] { "SU Anna", "SU Bob" }, Captioners().Select(x => x.Name));

                var bob = Row("dgvCaptioners", "SU Bob");
                bob.Cells[0].Value = "SU Anna";
                Assert.Equal(new[] { "SU Anna", "SU Bob" }, Captioners().Select(x => x.Name));
                bob.Cells[0].Value = "SU Bea";
                bob.Cells[1].Value = "SU list";
                Assert.Equal(new[] { "SU Anna", "SU Bea" }, Captioners().Select(x => x.Name));
                Assert.Equal("SU list", Captioners().Last().ListName);
            }
            finally
            {
                RemoveCaptioners();
                Model.Lists.Remove("SU list");
            }
        }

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

                Find<TextBox>("tbSearchCaptioners").Text = "su";
                Assert.Equal(new[] { "SU Anna", "SU Bob" }, Shown("dgvCaptioners"));
                Click("btnClearCaptionerSearch");
                Pick("cmbListFilter", "SU list");
                Assert.Equal(new[] { "SU Bob" }, Shown("dgvCaptioners"));
                Click("btnClearCaptionerListFilter");
                Pick("cmbCaptionerStatusFilter", "Offline");
                Assert.Equal(Model.Captioners.Items.Where(x => x.OnlineStatus == OnlineStatusType.Offline).Select(x => x.Name), Shown("dgvCaptioners"));
            }
            finally
            {
                RemoveCaptioners();
                Model.Lists.Remove("SU list");
            }
        }

        [Fact]
        public void EditChangesNameAndListAndDeleteRefusesTheDefaultCaptioner()
        {
            Model.Lists.Add(new ListDomainModel("SU list"));
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                AddCaptioner("SU Bob");

                Edit("SU Anna");
                Type("tbName", "SU Anne");
                var lists = Find<ComboBox>("cmbLists");
                lists.SelectedItem = "SU list";
                Invoke(Screen(), "CmbLists_SelectionChangeCommitted", lists, System.EventArgs.Empty);
                Click("btnUpdate");
                Assert.IsType<SetupNavigationView>(Screen());
                Assert.Equal(("SU Anne", "SU list"), (Captioners().First().Name, Captioners().First().ListName));

                Edit(Model.Captioners.Items.Single(x => x.IsDefault).Name);
                Assert.Equal(new[] { "Information" }, Answer(() => Click("btnDelete"), DialogResult.OK));
                Assert.IsType<EditCaptionerView>(Screen());
                Click("btnCancel");

                Edit("SU Bob");
                Assert.Equal(new[] { "Warning" }, Answer(() => Click("btnDelete"), DialogResult.Yes));
                Assert.Equal(new[] { "SU Anne" }, Captioners().Select(x => x.Name));
            }
            finally
            {
                RemoveCaptioners();
                Model.Lists.Remove("SU list");
            }
        }

        [Fact]
        public void KeyboardsAreListedRenamedGivenToACaptionerFilteredAndDetected()
        {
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
                Assert.Equal(OnlineStatusType.Online, Model.Captioners.Items.Single(x => x.Name == "SU Anna").OnlineStatus);

                Pick("cmbKeyboardStatusFilter", "SU Anna");
                Assert.Equal(new[] { "SU keyboard" }, Shown("dgvKeyboards"));
                Click("btnClearKeyboardStatusFilter");
                Click("btnDetectKeyboards");
                Assert.Equal(Model.Keyboards.Items.Select(x => x.Name), Shown("dgvKeyboards"));
                Assert.Contains("SU keyboard", Shown("dgvKeyboards"));

                Row("dgvKeyboards", "SU keyboard").Cells[1].Value = captioner;
                Row("dgvKeyboards", "SU keyboard").Cells[0].Value = name;
            }
            finally
            {
                RemoveCaptioners();
            }
        }

        [Fact]
        public void MonitorsAreDetectedIdentifiedAndTypedAndCaptionersGetAnArea()
        {
            var second = SecondScreen();
            var type = second.ScreenType;
            try
            {
                OpenSetup();
                AddCaptioner("SU Anna");
                Click("btnDetectMonitors");
                Assert.Equal(System.Windows.Forms.Screen.AllScreens.Length, Find<DataGridView>("dgvMonitors").Rows.Count);
                Click("btnIdentifyMonitors");
                Assert.Contains(Application.OpenForms.Cast<Form>(), x => x.Name == "1" && x.Visible);

                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Secondary";
                Assert.Equal(ScreenType.Secondary, second.ScreenType);
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Unused";
                Assert.Equal(ScreenType.Unused, second.ScreenType);

                Row("dgvCaptionerAreas", "SU Anna").Cells[1].Value = 3;
                Assert.Equal(3, Model.Captioners.Items.Single(x => x.Name == "SU Anna").ActiveAreaId);
            }
            finally
            {
                second.ScreenType = type;
                RemoveCaptioners();
            }
        }

        [Fact]
        public void ColoursFontFooterAndSecondScreenFrameAreSavedAndShown()
        {
            var settings = Model.Settings;
            var app = settings.ApplicationSettings;
            var before = (app.BackgroundColor, app.ForegroundColor, app.FrameColor, app.FontName, app.FontWeight, app.ShowFooter);
            var frame = (settings.SessionSettings.SecondaryScreenFrameWidth, settings.SessionSettings.SecondaryScreenFrameLocationX);
            try
            {
                Press(Keys.F8);
                foreach (var (button, dialog, color) in new[] { ("btnBackgroundColor", "applicationSettingsBackgroundColorDialog", Color.Navy), ("btnForegroundColor", "applicationSettingsForegroundColorDialog", Color.Yellow), ("btnFrameColor", "applicationSettingsFrameColorDialog", Color.Red) })
                {
                    Field<ColorDialog>(Screen(), dialog).Color = color;
                    Answer(() => Click(button), DialogResult.OK);
                }
                Assert.Equal((Color.Navy, Color.Yellow, Color.Red), (app.BackgroundColor, app.ForegroundColor, app.FrameColor));

                var font = FontFamily.Families.Last().Name;
                Pick("cbFontName", font);
                Find<NumericUpDown>("nudFontSize").Value = 30;
                Find<CheckBox>("showFooter").Checked = !before.ShowFooter;
                Assert.Equal((font, 30, !before.ShowFooter), (app.FontName, app.FontWeight, app.ShowFooter));

                Slide("trackBarHSize", 40);
                Slide("trackBarHPosition", 10);
                Assert.Equal((40, 10), (settings.SessionSettings.SecondaryScreenFrameWidth, settings.SessionSettings.SecondaryScreenFrameLocationX));
            }
            finally
            {
                (app.BackgroundColor, app.ForegroundColor, app.FrameColor, app.FontName, app.FontWeight, app.ShowFooter) = before;
                (settings.SessionSettings.SecondaryScreenFrameWidth, settings.SessionSettings.SecondaryScreenFrameLocationX) = frame;
                Model.Save();
            }
        }

        [Fact]
        public void LanguagesAreOfferedAndMonitorTypesReadAndWorkInNorwegian()
        {
            var second = SecondScreen();
            var type = second.ScreenType;
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Press(Keys.F8);
                Assert.Equal(new[] { "English", "Norsk" }, Find<ComboBox>("cbLanguage").Items.Cast<string>());

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("no");
                OpenSetup();
                var types = (BindingSource)((DataGridViewComboBoxColumn)Find<DataGridView>("dgvMonitors").Columns["MonitorType"]).DataSource;
                Assert.Equal(new[] { "Ubrukt", "Primær", "Sekundærs" }, types.List.Cast<SetupNavigationScreenStatusModel>().Select(x => x.MonitorTypeString));
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Sekundærs";
                Assert.Equal(ScreenType.Secondary, second.ScreenType);
                Row("dgvMonitors", second.FriendlyDeviceName).Cells[1].Value = "Ubrukt";
                Assert.Equal(ScreenType.Unused, second.ScreenType);
            }
            finally
            {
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

            Click("btnGeneratePin");

            Assert.NotEqual(before, Model.SessionPin);
            Assert.Equal(Model.SessionPin, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["sessionPin"].Value);
            Assert.Equal(Model.SessionPin, Find<Label>("lblSessionPinValue").Text);
        }

        [Fact]
        public void HardcodedKeysAreRefusedAndAnotherBindingTakesTheNextKeyAndActsOnIt()
        {
            FindKeyboards();
            Press(Keys.F8);
            var grid = Find<PropertyGrid>("pgKeyBindings");
            Find<TabControl>("tabSettings").SelectedTab = (TabPage)grid.Parent;
            Pump(100);
            GridItem Item(string name) => grid.EnumerateAllItems().Single(x => x.PropertyDescriptor?.Name == name);
            var mode = Model.Keyboards.Items[0].KeyboardModeType;
            try
            {
                Assert.Equal(new[] { "Information" }, Answer(() => grid.SelectedGridItem = Item("F1"), DialogResult.OK));

                using var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    if (SettingsView.hotKeyForm?.Visible != true)
                        return;
                    timer.Stop();
                    Tap(Keys.Insert);
                };
                timer.Start();
                grid.SelectedGridItem = Item("AddToEvents");

                Assert.Equal("Insert", ((KeyBindingModel)grid.SelectedObject).AddToEvents);
                Assert.Equal(KeyBindingType.AddToEvents, Model.GetKeyBindingByCommandAndKeyBindingModeType(new KeyboardShortcut { KeyCode = Keys.Insert }, KeyBindingModeType.Admin).Name);
            }
            finally
            {
                Model.KeyBindings.Single(x => x.Name == KeyBindingType.AddToEvents).KeyboardShortcut = new KeyboardShortcut { KeyCode = Keys.F11 };
                Model.Keyboards.Items[0].KeyboardModeType = mode;
                Model.Save();
            }
        }

        /// <summary>
        /// The monitor jobs need the two-screen display of shared/BUILD.md.
        /// </summary>
        internal static ScreenDevice SecondScreen() => Model.Screens.Items.First(x => x.ScreenType != ScreenType.Primary);

        private static IEnumerable<CaptionerDomainModel> Captioners() => Model.Captioners.Items.Where(x => x.Name.StartsWith("SU"));

        internal static void OpenSetup()
        {
            Press(Keys.F1);
            Press(Keys.F7);
            Pump(100);
        }

        private static void AddCaptioner(string name)
        {
            Type("tbCaptionerAdd", name);
            Click("addCaptionerButton");
            Pump(100);
        }

        private static void Edit(string captioner)
        {
            var grid = Find<DataGridView>("dgvCaptioners");
            var row = Row("dgvCaptioners", captioner);
            grid.CurrentCell = row.Cells[2];
            Invoke(Screen(), "CellContent_Click_ActivateEditCaptionerForm", grid, new DataGridViewCellEventArgs(2, row.Index));
            Assert.IsType<EditCaptionerView>(Screen());
        }

        private static void RemoveCaptioners()
        {
            foreach (var captioner in Captioners().ToList())
            {
                Model.Captioners.Items.Remove(captioner);
                Workspace.Context.Session.Captioners.Items.Remove(captioner);
            }
            Model.Save();
            Press(Keys.F1);
        }

        internal static DataGridViewRow Row(string grid, string firstCell) =>
            Shows(Find<DataGridView>(grid)).Rows.Cast<DataGridViewRow>().Single(x => (string)x.Cells[0].Value == firstCell);

        private static IEnumerable<string> Shown(string grid) =>
            Find<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Where(x => x.Visible).Select(x => (string)x.Cells[0].Value).Where(x => x != null).ToList();

        private static void Pick(string name, string text)
        {
            var box = Find<ComboBox>(name);
            box.SelectedIndex = box.FindStringExact(text);
        }

        internal static void Slide(string name, int value)
        {
            var bar = Find<TrackBar>(name);
            bar.Value = value;
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { System.EventArgs.Empty });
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

        /// <summary>
        /// The control's tab is shown, as its user picks it before using the control.
        /// </summary>
        private static T Shows<T>(T control) where T : Control
        {
            for (var page = control.Parent; page != null; page = page.Parent)
                if (page is TabPage tab)
                    ((TabControl)tab.Parent).SelectedTab = tab;
            return control;
        }

        private static T Find<T>(string name) where T : Control => (T)Screen().Controls.Find(name, true).Single();

        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        private static void Invoke(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

        /// <summary>
        /// Focus moves to the button first, as with a mouse click, so a text box's binding writes its
        /// text to the model.
        /// </summary>
        private static void Click(string name)
        {
            var button = Shows(Find<Button>(name));
            button.Focus();
            button.PerformClick();
            Pump(100);
        }

        private static void Type(string name, string text)
        {
            var box = Find<TextBox>(name);
            box.Focus();
            box.Text = text;
        }

        internal static void Press(Keys key) =>
            Workspace.Context.Navigator.ProcessCommand(null, new CommandEventArgs { KeyboardShortcut = new KeyboardShortcut { KeyCode = key } });

        /// <summary>
        /// Answers in turn the dialogs the action opens, as its user would, and gives their titles.
        /// </summary>
        private static List<string> Answer(Action action, params DialogResult[] answers)
        {
            var titles = new List<string>();
            var seen = new HashSet<Form>();
            using var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && !seen.Contains(x));
                if (box == null)
                    return;
                seen.Add(box);
                titles.Add(box.Text);
                box.DialogResult = answers[Math.Min(titles.Count, answers.Length) - 1];
            };
            timer.Start();
            action();
            return titles;
        }

        private static void Pump(int milliseconds)
        {
            for (var end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end;)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// In the shown main window, the first message lets the stand-in keyboards be found.
        /// </summary>
        internal static void FindKeyboards()
        {
            Workspace.Context.MainController.View.Show();
            var m = new Message();
            Application.FilterMessage(ref m);
            for (var waited = 0; waited < 3000 && Model.Keyboards.Items.Count == 0; waited += 100)
                Pump(100);
        }

        /// <summary>
        /// A key message as Mono posts it, through the application's message filters to the first
        /// stand-in keyboard.
        /// </summary>
        private static void Tap(Keys key)
        {
            foreach (var msg in new[] { 0x100, 0x101 })
            {
                var m = Message.Create(Workspace.Context.MainController.View.Handle, msg, (IntPtr)key, IntPtr.Zero);
                Application.FilterMessage(ref m);
            }
            Pump(50);
        }
    }
}
