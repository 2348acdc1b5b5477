/*
 * Wires up the application's main window, loading persisted settings and building keyboard input
 * and navigation on top of the view. It keeps the stored screen list in step with the displays the
 * system reports, both at startup and whenever screens change. It also records newly seen
 * keyboards. Screens are matched by device path, which is stored in each entry's Name.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Captioning;
using BeltaFen.Desktop.Views.Notification;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WindowsDisplayAPI;
using WindowsDisplayAPI.DisplayConfig;

#nullable disable
namespace BeltaFen.Desktop.Views.Main
{
    internal class MainController : NativeWindow
    {
        internal readonly MainView View;
        internal readonly MainNavigator Navigator;
        internal readonly MainDomainModel Model;
        internal readonly KeyboardInput Input;
        internal readonly KeyboardProcessor KeyboardProcessor;
        internal readonly ScreenOutput Screen;
        internal readonly SessionDomainModel Session;

        public MainController()
        {
            Model = new MainDomainModel();
            Session = new SessionDomainModel();
            // The view is built before input because KeyboardInput takes its window handle, and
            // Navigator needs both the view areas and the keyboard processor.
            View = new MainView();
            Input = new KeyboardInput(View.Handle);
            KeyboardProcessor = new KeyboardProcessor(Input);
            Navigator = new MainNavigator(View.Areas, KeyboardProcessor);
            // Captioning and notification controllers are activated only once the view has loaded.
            View.Load += (sender, e) =>
            {
                Navigator.ActivateController<CaptioningController>();

                Navigator.ActivateController<NotificationController>();
            };
            // Settings and stored screens must be loaded before the initial screen reconcile and
            // the footer setting below use them.
            Model.Load();
            Input.DevicesChanged += Input_DevicesChanged;
            View.ScreensChanged += View_ScreensChanged;

            // Runs the screen reconcile once at startup, with no event arguments.
            View_ScreensChanged(null, null);
            View.ApplicationSettings_ShowFooterChanged(Model.Settings.ApplicationSettings.ShowFooter);

        }

        
        private void View_ScreensChanged(object sender, Desktop.EventArgs.OutputDeviceEventArgs e)
        {
            var displayInfo = Display.GetDisplays().ToList();
            var availableData = Display.GetDisplays()
                .Where(x => x.IsAvailable)
                .Select(x => x.DevicePath)
                .ToList();

            // Any stored screen whose path is not among the currently available displays is
            // dropped, with a save after each removal.
            var nonExistingData = Model.Screens.Items.Where(x => !availableData.Contains(x.Name)).ToList();

            foreach (var nonExistingScreen in nonExistingData)
            {
                // Removal is done by device path, so the unavailable entry is removed, not another
                // that shares its display name.
                var removeableScreen = Model.Screens.Items.FirstOrDefault(x => x.Name == nonExistingScreen.Name);
                Model.Screens.Items.Remove(removeableScreen);

                Model.Save();

            }

            foreach (var display in displayInfo)
            {
                var target = Model.Screens.Items.FirstOrDefault(x => x.Name == display.DevicePath);

                // If an available display is already stored and some stored screen shares its
                // display name, a Primary entry stays Primary and any other entry is reset to
                // Unused.
                if (display.IsAvailable && Model.Screens.Items.Any(x => x.DisplayName == display.DisplayName) && target != default)
                {
                    if (target.ScreenType != Enums.ScreenType.Primary)
                    {
                        target.ScreenType = Enums.ScreenType.Unused;
                    }
                }
                else
                {
                    // A display with no matching path target gets the fallback name.
                    PathDisplayTarget matchingTarget = PathDisplayTarget.GetDisplayTargets().FirstOrDefault(x => x.DevicePath == display.DevicePath);
                    // Unknown paths become new entries, and known ones get their names refreshed.
                    // ScreenType is Primary for the GDI primary display and Fixed otherwise; for
                    // example, a newly plugged-in second monitor is added as Fixed.
                    if (target == default)
                    {
                        Model.Screens.Add(new ScreenDevice()
                        {
                            Name = display.DevicePath,
                            FriendlyDeviceName = !string.IsNullOrEmpty(matchingTarget?.FriendlyName) ? matchingTarget.FriendlyName : "Internal Display",
                            ScreenType = (display.IsGDIPrimary) ? Enums.ScreenType.Primary : Enums.ScreenType.Fixed,
                            DisplayName = display.DisplayName
                        });
                    }
                    else
                    {
                        target.DisplayName = display.DisplayName;
                        target.FriendlyDeviceName = !string.IsNullOrEmpty(matchingTarget?.FriendlyName) ? matchingTarget.FriendlyName : "Internal Display";
                        target.ScreenType = (display.IsGDIPrimary) ? Enums.ScreenType.Primary : Enums.ScreenType.Fixed;
                    }
                }
            }

            // One final save persists every update made in the loop.
            Model.Save();
        }

        private void Input_DevicesChanged(object sender, Desktop.EventArgs.InputDevicesEventArgs e)
        {
            foreach (var device in e.Data)
            {
                // Keyboards are matched by Code, so a device whose code is already stored is not
                // added again.
                if (!Model.Keyboards.Items.Any(md => md.Code == device.Code))
                {
                    Model.Keyboards.Add(device);
                }
            }
        }

    }
}
