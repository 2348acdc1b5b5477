using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.Captioning;
using BeltaFen.Desktop.Views.Main;
using Xunit;

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The shown main window used as its user uses it: screens opened by their keys, their controls
    /// found by name and used, dialogs answered, and keys sent as the window's key messages through
    /// the application's message filters, as under Mono the stand-in keyboards receive them.
    /// </summary>
    internal static class Ui
    {
        internal static MainDomainModel Model => Workspace.Context.Model;

        /// <summary>
        /// The main view, shown as Application.Run shows it: its Load activates the captioning and
        /// notification areas.
        /// </summary>
        internal static MainView ShownView()
        {
            var view = Workspace.Context.MainController.View;
            if (!view.Visible)
            {
                view.Show();
                Application.DoEvents();
            }
            return view;
        }

        /// <summary>
        /// The screen in the left area.
        /// </summary>
        internal static Control Screen() => ShownView().Areas[ViewAreaTypes.Left].Controls.Cast<Control>().Single();

        internal static T Find<T>(string name) where T : Control => (T)Screen().Controls.Find(name, true).Single();

        internal static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        internal static void Call(string handler, params object[] args) =>
            Screen().GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Screen(), args);

        /// <summary>
        /// The control's tab is shown, as its user picks it before using the control.
        /// </summary>
        internal static T Shows<T>(T control) where T : Control
        {
            for (var page = control.Parent; page != null; page = page.Parent)
                if (page is TabPage tab)
                    ((TabControl)tab.Parent).SelectedTab = tab;
            return control;
        }

        /// <summary>
        /// Focus moves to the button first, as with a mouse click, so a text box's binding writes its
        /// text to the model.
        /// </summary>
        internal static void Click(string name)
        {
            var button = Shows(Find<Button>(name));
            button.Focus();
            button.PerformClick();
        }

        internal static void Type(string name, string text)
        {
            var box = Find<TextBox>(name);
            box.Focus();
            box.Text = text;
        }

        internal static void Menu(string name) => Field<ToolStripMenuItem>(Screen(), name).PerformClick();

        internal static void Press(Keys key) =>
            Workspace.Context.Navigator.ProcessCommand(null, new CommandEventArgs { KeyboardShortcut = new KeyboardShortcut { KeyCode = key } });

        /// <summary>
        /// The names on the screen's button list, in order (the import renames the list control).
        /// </summary>
        internal static IEnumerable<string> Buttons() => Controls(Screen()).OfType<ButtonList>().Single().Controls.Cast<Control>().Select(x => x.Text).Reverse();

        internal static void Open(string name) => Controls(Screen()).OfType<ButtonList>().Single().Controls.Cast<Button>().Single(x => x.Text == name).PerformClick();

        internal static void SaveAs(string dialog, string file, Action action)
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
        internal static List<string> Answer(Action action, params DialogResult[] answers)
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

        internal static IEnumerable<Control> Controls(Control parent)
            => parent.Controls.Cast<Control>().SelectMany(x => Controls(x).Prepend(x));

        /// <summary>
        /// Lets the window handle its messages for the time given, and longer until done, up to five
        /// seconds from the start.
        /// </summary>
        internal static void Pump(int milliseconds, Func<bool> done = null)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds || done != null && !done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>
        /// In the shown main window, the first message lets the stand-in keyboards be found; their
        /// captioner's area is built after that.
        /// </summary>
        internal static void FindKeyboards()
        {
            Workspace.Context.MainController.View.Show();
            var m = new Message();
            Application.FilterMessage(ref m);
            Pump(0, () => Model.Keyboards.Items.Count > 0);
            AreaShown();
        }

        /// <summary>
        /// Waits until Captioner 1's area is built with the speaker name prefix the session asks for,
        /// and no rebuild of the areas is pending (they are rebuilt 100 ms after a change): a key
        /// typed before that is lost or recorded twice.
        /// </summary>
        internal static void AreaShown()
        {
            var suffix = Workspace.Context.Session.ShowSpeakerNameForCaptioners ? ": " : "";
            bool Rebuilding(CaptioningView view) => Field<Throttle>(view, "setupControlsThrottle") is Throttle throttle && Field<Timer>(throttle, "Timer").Enabled;
            Pump(0, () => !Controls(Workspace.Context.MainController.View).OfType<CaptioningView>().Any(Rebuilding) && Areas().Any(x => x.AreaId == Model.Captioners["Captioner 1"]?.ActiveAreaId && x.PredefinedTextSuffix == suffix));
        }

        /// <summary>
        /// Whether the file holds the data as the program writes it now: database.json and
        /// session.json are written 100 ms after a change.
        /// </summary>
        internal static bool Saved(string file, object data)
        {
            var now = Path.Combine(Workspace.Folder, "now.json");
            file = Path.Combine(Workspace.Folder, file);
            Serializer.Save(now, data);
            return File.Exists(file) && File.ReadAllText(file) == File.ReadAllText(now);
        }

        /// <summary>
        /// The first stand-in keyboard's mode, once the first message has let the keyboards be found.
        /// </summary>
        internal static KeyBindingModeType Keyboard()
        {
            FindKeyboards();
            return Model.Keyboards.Items[0].KeyboardModeType;
        }

        internal static void Type(string text)
        {
            foreach (char c in text)
            {
                Tap(c == ' ' ? Keys.Space : (Keys)char.ToUpper(c));
            }
        }

        internal static void Tap(Keys key, params Keys[] held) => Tap(20, key, held);

        /// <summary>
        /// Presses the key with the held ones, and lets the window handle its messages for the pause
        /// given in milliseconds.
        /// </summary>
        internal static void Tap(int pause, Keys key, params Keys[] held)
        {
            foreach (var modifier in held)
                Send(0x100, modifier);
            Send(0x100, key);
            Send(0x101, key);
            foreach (var modifier in Enumerable.Reverse(held))
                Send(0x101, modifier);
            Pump(pause);
        }

        /// <summary>
        /// A key message as Mono posts it: the virtual key in wParam, the X keycode of the left-hand
        /// Shift, Ctrl or Alt in bits 16-23 of lParam.
        /// </summary>
        private static void Send(int msg, Keys key)
        {
            var keycode = key == Keys.ShiftKey ? 50 : key == Keys.ControlKey ? 37 : key == Keys.Menu ? 64 : 0;
            var m = Message.Create(Workspace.Context.MainController.View.Handle, msg, (IntPtr)key, (IntPtr)(keycode << 16));
            Application.FilterMessage(ref m);
        }

        /// <summary>
        /// Speaker 1 (created if there is none) starts a new line after the text.
        /// </summary>
        internal static void NewLine()
        {
            Tap(Keys.NumPad1);
            Tap(Keys.End, Keys.ControlKey);
            Tap(Keys.Return);
        }

        internal static ExtendedRichTextBox Area()
        {
            var areaId = Model.Captioners["Captioner 1"].ActiveAreaId;
            return Areas().Single(x => x.AreaId == areaId);
        }

        internal static ExtendedRichTextBox[] Areas() => Controls(Workspace.Context.MainController.View).OfType<ExtendedRichTextBox>().ToArray();

        internal static string LastNotification()
            => Model.Notifications.Items.Last().Notification;

        /// <summary>
        /// The monitor jobs need the two screens of the README's start.
        /// </summary>
        internal static ScreenDevice SecondScreen() => Model.Screens.Items.First(x => x.ScreenType != ScreenType.Primary);

        /// <summary>
        /// F7 in the window as its users open it, once the keyboards have been found and bound.
        /// </summary>
        internal static void OpenSetup()
        {
            FindKeyboards();
            Press(Keys.F1);
            Press(Keys.F7);
            Pump(100);
        }

        internal static DataGridViewRow Row(string grid, string firstCell) =>
            Shows(Find<DataGridView>(grid)).Rows.Cast<DataGridViewRow>().Single(x => (string)x.Cells[0].Value == firstCell);

        internal static void Slide(string name, int value)
        {
            var bar = Find<TrackBar>(name);
            bar.Value = value;
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { System.EventArgs.Empty });
        }
    }
}
