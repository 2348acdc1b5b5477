/*
 * Checks the main window as the program shows it. The tests cover the four areas with one view in
 * the center, the database file written after start, function keys opening screens in the left
 * area, and the sidebar toggle. They also cover a notification reaching the footer, a display
 * change pruning a stored screen, and the language key written to the app config. Tests that
 * change shared model or config state restore it in finally.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.File.Navigation;
using BeltaFen.Desktop.Views.List.Navigation;
using Xunit;
using static BeltaFen.Desktop.Tests.Ui;

namespace BeltaFen.Desktop.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsTheFourAreasAndWritesTheDatabase()
        {
            var view = ShownView();

            Assert.Equal(4, view.Areas.Count);
            // Each area must be a child control of the view, not only an entry in the Areas
            // dictionary.
            Assert.All(view.Areas.Values, area => Assert.True(view.Contains(area)));
            Assert.Single(view.Areas[ViewAreaTypes.Center].Controls.OfType<ViewBase>());
            var database = Path.Combine(Workspace.Folder, "database.json");
            // The first save comes through a 100 ms throttle once the keyboards are bound.
            Pump(0, () => File.Exists(database));
            Assert.True(File.Exists(database));
        }

        [Fact]
        public void AdminFunctionKeysOpenTheirScreensInTheLeftArea()
        {
            var left = ShownView().Areas[ViewAreaTypes.Left];

            Press(Keys.F1);
            // F1 and then F3 each replace the left area's content, so exactly one control is found
            // after each key.
            Assert.IsType<FileNavigationView>(left.Controls.Cast<Control>().Single());

            Press(Keys.F3);
            Assert.IsType<ListNavigationView>(left.Controls.Cast<Control>().Single());
        }

        [Fact]
        public void ADisplayChangeRemovesTheStoredScreenThatIsGoneNotTheOneSharingItsName()
        {
            var view = ShownView();
            var screens = Workspace.Context.Model.Screens;
            var before = screens.Items.Select(x => (Screen: x, x.ScreenType)).ToList();
            // This screen shares the first screen's display name but has a device name that no
            // connected display has. The change must drop it and keep the real screen with that
            // display name.
            screens.Add(new ScreenDevice { Name = @"\\?\DISPLAY#GONE#9", DisplayName = before[0].Screen.DisplayName, FriendlyDeviceName = "Gone" });
            try
            {
                var m = Message.Create(view.Handle, 0x7E, IntPtr.Zero, IntPtr.Zero);
                // WndProc is protected, so it is invoked by reflection with the message, bypassing
                // the message loop.
                view.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { m });

                Assert.Equal(before.Select(x => x.Screen), screens.Items);
            }
            finally
            {
                // Restores the collection and each screen's type, which the display change may
                // reassign, then saves so the database matches.
                screens.Items = new ObservableCollection<ScreenDevice>(before.Select(x => x.Screen));
                before.ForEach(x => x.Screen.ScreenType = x.ScreenType);
                Workspace.Context.Model.Save();
            }
        }

        [Fact]
        public void SidebarToggleHidesAndShowsTheMenuAndLeftArea()
        {
            var view = ShownView();
            var left = view.Areas[ViewAreaTypes.Left];
            var f12 = Workspace.Context.Model.KeyBindings.First(x => x.Name == KeyBindingType.ShowOrHideSidebar).KeyboardShortcut;

            // Calls the command handler directly with the F12 binding's own shortcut. The first
            // call hides the sidebar and removes the border, and the second restores both.
            view.KeyboardProcessor_CommandDetected(f12);
            Assert.False(left.Visible);
            Assert.Equal(FormBorderStyle.None, view.FormBorderStyle);

            view.KeyboardProcessor_CommandDetected(f12);
            Assert.True(left.Visible);
            Assert.Equal(FormBorderStyle.Sizable, view.FormBorderStyle);
        }

        [Fact]
        public void ChangeLanguageWritesTheLanguageKey()
        {
            _ = Workspace.Context;
            // The config is opened again for each read, so the check sees what UpdateConfiguration
            // wrote.
            string Language() => ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["language"].Value;
            var before = Language();
            try
            {
                new ChangeLanguage().UpdateConfiguration("language", "no");
                Assert.Equal("no", Language());
            }
            finally
            {
                new ChangeLanguage().UpdateConfiguration("language", before);
            }
        }

        [Fact]
        public void NotificationShowsInTheFooter()
        {
            var view = ShownView();
            var label = view.Areas[ViewAreaTypes.Bottom].Controls.Find("lbNotification", true).Single();

            // A fresh name on each run keeps this notification distinct from any already in the
            // collection.
            Workspace.Context.Model.Notifications.Add(new NotificationDomainModel { Name = Guid.NewGuid().ToString("N"), Notification = "Speaker 1 created." });
            Assert.Equal("Speaker 1 created.", label.Text);
        }
    }
}
