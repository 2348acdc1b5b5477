/*
 * Drives the setup navigation area and the captioner windows shown on non-primary monitors. View
 * events from SetupNavigationView update the navigation model, the application domain model and
 * the session captioners, and several handlers then save both the model and the session.
 * StartCaptionerScreen builds a borderless window with one panel and a read-only RichTextBox for a
 * screen. It fills the box from the session replay list and records the form and box in the
 * controller's lists, and StopCaptionerScreen disposes them again. Session line changes, display
 * setting changes and secondary screen resets reach the boxes through two throttled routines: one
 * patches only the changed rows and one rebuilds all text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.Bluetooth;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Setup.Navigation.EventArgs;
using Panel = System.Windows.Forms.Panel;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    /// <summary>
    /// Windows and boxes are found again by matching a control's Name against a screen's Code.
    /// StartCaptionerScreen gives that Code to both the form and its box.
    /// </summary>
    internal class SetupNavigationController : ControllerBase
    {
        /// <summary>
        /// Built once in the constructor from the domain. The view is given this same instance in
        /// OnViewSetup, and the handlers below both read and change it.
        /// </summary>
        private SetupNavigationModel Model;
        /// <summary>
        /// Captioner windows, matched by Form.Name against a screen Code. StartCaptionerScreen adds
        /// to this list and StopCaptionerScreen removes from it.
        /// </summary>
        private List<Form> captionerForms;
        /// <summary>
        /// The one panel that the size and position handlers resize and move. A new panel is made
        /// whenever a new window is created or the current panel is disposed, so after several
        /// windows it is the panel made last.
        /// </summary>
        private Panel captionerPanel;
        /// <summary>
        /// Caption boxes of the open windows, each named by its screen Code. The throttled routines
        /// and ChangeSecondaryScreenProperties walk this list.
        /// </summary>
        private List<RichTextBox> richTextBoxes;

        /// <summary>
        /// Event on Edit Captioner
        /// </summary>
        internal event EventHandler<ObjectNumberEventArgs> EditCaptionerActivated;

        /// <summary>
        /// Event on Captioner Area Changed
        /// </summary>
        internal event EventHandler<System.EventArgs> CaptionerAreaChanged;

        // Constructor
        public SetupNavigationController()
        {
            // Subscriptions on application-wide objects. Settings changes restyle the windows,
            // session line changes patch the text, a secondary screen reset restyles and rebuilds,
            // and the two checkbox events rebuild all text.
            ApplicationContext.Instance.MainController.Model.Settings.ApplicationSettings.PropertyChanged += ApplicationSettings_PropertyChanged;
            ApplicationContext.Instance.MainController.Session.SessionLocal.Items.CollectionChanged += Items_CollectionChanged;
            SecondaryScreenResetEventArgs.OnSecondaryScreenResetEvent += SecondaryScreenResetEventArgs_OnSecondaryScreenResetEvent;
            ApplicationContext.Instance.Session.ShowSpeakerNameChanged += Session_ShowSpeakerNameChanged;
            ApplicationContext.Instance.Session.ShowForegroundColorChanged += Session_ShowForegroundColorChanged;

            // The lists start empty, and the panel is only a placeholder until the first
            // StartCaptionerScreen call replaces it.
            captionerForms = new List<Form>();
            captionerPanel = new Panel();
            richTextBoxes = new List<RichTextBox>();

            Model = SetupNavigationModel.FromDomainModel();
        }

        /// <summary>
        /// Session settings control size changed event to reset the size
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SessionSettings_ControlSizeChanged(object sender, ResizeControlEventArgs e)
        {
            // Only the first screen whose MonitorType is neither the English nor the localized
            // primary label is handled. The form found for it gives the size, and the result is
            // applied to the shared captionerPanel.
            SetupNavigationScreenModel screen = Model.Screens.FirstOrDefault(x => !(x.MonitorType == "Primary" || x.MonitorType == "Primær"));

            if (screen != null)
            {
                // Nothing changes while no window has been opened for that screen, for example
                // before StartCaptionerScreen has run.
                Form captionerForm = captionerForms.FirstOrDefault(x => x.Name == screen.Code);

                if (captionerForm != null)
                {
                    // "panelHeight" holds the height setting as a fraction. The panel height is the
                    // form height minus that fraction. For example, with a form 1080 high and
                    // e.Height 20, the panel is 1080 - 0.2 * 1080 = 864.
                    decimal monitorHeight = Convert.ToDecimal(captionerForm.Height);
                    // A zero setting is read as 1 percent, like the fallback in
                    // StartCaptionerScreen. For a width of 1920 and e.Width 0 the panel is 1920 -
                    // 0.01 * 1920 = 1900.8, and the int cast cuts that to 1900.
                    decimal panelHeight = Convert.ToDecimal(e.Height == 0 ? 1 : e.Height) / 100;
                    captionerPanel.Height = (int)(monitorHeight - (panelHeight * monitorHeight));
                    decimal monitorWidth = Convert.ToDecimal(captionerForm.Width);
                    decimal panelWidth = Convert.ToDecimal(e.Width == 0 ? 1 : e.Width) / 100;
                    captionerPanel.Width = (int)(monitorWidth - (panelWidth * monitorWidth));
                }
            }
        }

        /// <summary>
        /// Screen position event, changes caption window position
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SessionSettings_ControlPositionChanged(object sender, MoveControlEventArgs e)
        {
            // Uses the same screen and window lookup as the size handler, so the move also applies
            // only to that first non-primary screen.
            SetupNavigationScreenModel screen = Model.Screens.FirstOrDefault(x => !(x.MonitorType == "Primary" || x.MonitorType == "Primær"));

            if (screen != null)
            {
                Form captionerForm = captionerForms.FirstOrDefault(x => x.Name == screen.Code);

                if (captionerForm != null)
                {
                    // The panel's top-left corner is placed at a percentage of the window size,
                    // with zero read as 1 percent. For a 1920 by 1080 window with LocationX 25 and
                    // LocationY 0, the point is (480, 10): 0.25 * 1920, and 0.01 * 1080 = 10.8 cut
                    // to 10.
                    decimal monitorWidth = Convert.ToDecimal(captionerForm.Width);
                    decimal panelWidth = Convert.ToDecimal(e.LocationX == 0 ? 1 : e.LocationX) / 100;
                    decimal monitorHeight = Convert.ToDecimal(captionerForm.Height);
                    decimal panelHeight = Convert.ToDecimal(e.LocationY == 0 ? 1 : e.LocationY) / 100;
                    captionerPanel.Location = new System.Drawing.Point((int)(panelWidth * monitorWidth), (int)(panelHeight * monitorHeight));
                }
            }
        }

        /// <summary>
        /// Setup View for Navigation
        /// </summary>
        /// <returns></returns>
        internal override ViewBase OnViewSetup()
        {
            // The view shares the controller's Model instance and reports user actions through the
            // events wired below.
            SetupNavigationView view = new SetupNavigationView(Model, ViewAreaTypes.Left);

            view.ListForCaptionerChanged += View_ListForCaptionerChanged;
            view.ScreenStatusChanged += View_ScreenStatusChanged;
            view.ScreensChanged += View_ScreensChanged;
            view.EditCaptionerActivated += View_EditCaptionerActivated;
            view.AddCaptionerActivated += View_AddCaptionerActivated;
            view.CaptionerNameChanged += View_CaptionerNameChanged;
            view.KeyboardNameChanged += View_KeyboardNameChanged;
            view.CaptionerForKeyboardChanged += View_CaptionerForKeyboardChanged;
            view.CaptionerAreaChanged += View_CaptionerAreaChanged;

            // Starts with the first keyboard selected, or with none when the list is empty.
            Model.ActiveKeyboard = Model.Keyboards.FirstOrDefault();

            return view;
        }

        /// <summary>
        /// Captioner for keyboard changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_CaptionerForKeyboardChanged(object sender, SetupNavigationKeyboardModelEventArgs e)
        {
            // Moves a keyboard from its current captioner to the one chosen in the grid. The
            // keyboard is looked up by Code in the domain collection, and SingleOrDefault throws
            // if two keyboards share a code. Nothing happens when the code is not found.
            KeyboardDevice keyboard = Model.KeyboardCollectionDomainModel.Items.SingleOrDefault(x => x.Code == e.Data.Code);

            if (keyboard != null)
            {
                // Mono reports the cell again each time it is left: a keyboard already with this
                // captioner is not moved again.
                if (keyboard.KeyboardCaptionerName == e.Data.KeyboardCaptionerName) return;

                // The old name is kept before KeyboardCaptionerName is overwritten further down.
                // Both the navigation captioner and the session captioner are found by that name.
                var oldCaptionerName = keyboard.KeyboardCaptionerName;
                var oldCaptioner = Model.Captioners.SingleOrDefault(x => x.Name == oldCaptionerName);
                var oldSessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.LastOrDefault(x => x.Name == oldCaptionerName);

                // The keyboard is detached in both places it is tracked: the navigation
                // captioner's domain model and the last session captioner with that name. When
                // both are the same object, the second lookup finds nothing left to remove.
                if (oldCaptioner != null)
                {
                    var keyboardToRemove = oldCaptioner.DomainModel.KeyboardCollection.SingleOrDefault(x => x.Code == e.Data.Code);

                    if (keyboardToRemove != null)
                    {
                        oldCaptioner.DomainModel.KeyboardCollection.Remove(keyboardToRemove);
                    }
                }

                if (oldSessionCaptioner != null)
                {
                    var keyboardToRemove = oldSessionCaptioner.KeyboardCollection.SingleOrDefault(x => x.Code == e.Data.Code);

                    if (keyboardToRemove != null)
                    {
                        oldSessionCaptioner.KeyboardCollection.Remove(keyboardToRemove);
                    }
                }

                // A captioner left without keyboards is marked Offline in the navigation row, its
                // domain model and the session entry alike.
                if (oldCaptioner != null && !oldCaptioner.DomainModel.KeyboardCollection.Any())
                {
                    oldCaptioner.StatusType = OnlineStatusType.Offline;
                    oldCaptioner.DomainModel.OnlineStatus = OnlineStatusType.Offline;
                }

                if (oldSessionCaptioner != null && !oldSessionCaptioner.KeyboardCollection.Any())
                {
                    oldSessionCaptioner.OnlineStatus = OnlineStatusType.Offline;
                }

                keyboard.KeyboardCaptionerName = e.Data.KeyboardCaptionerName;

                // An empty name only unassigns the keyboard: no captioner gains it and no event is
                // raised. A name that matches no captioner in the list still raises
                // CaptionerAreaChanged, but the keyboard is then not added anywhere.
                if (!string.IsNullOrEmpty(e.Data.KeyboardCaptionerName))
                {
                    var newCaptioner = Model.Captioners.SingleOrDefault(x => x.Name == e.Data.KeyboardCaptionerName);

                    if (newCaptioner != null)
                    {
                        // The new captioner goes Online as soon as it holds a keyboard, mirroring
                        // the Offline step above.
                        newCaptioner.DomainModel.KeyboardCollection.Add(keyboard);
                        newCaptioner.StatusType = OnlineStatusType.Online;
                        newCaptioner.DomainModel.OnlineStatus = OnlineStatusType.Online;

                        var newSessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.LastOrDefault(x => x.Name == e.Data.KeyboardCaptionerName);
                        // This is not null-checked. A captioner shown in the list must also exist
                        // in the session under the same name.
                        // A captioner added in this session is the same object in both lists, so its
                        // keyboards are added to it once.
                        if (newSessionCaptioner != newCaptioner.DomainModel)
                            newSessionCaptioner.KeyboardCollection.Add(keyboard);
                        newSessionCaptioner.OnlineStatus = OnlineStatusType.Online;

                        // Listeners are told that the captioner layout changed. The active
                        // keyboard is then reselected from Model.Keyboards by the same code.
                        CaptionerAreaChanged?.Invoke(this, System.EventArgs.Empty);
                        Model.ActiveKeyboard = Model.Keyboards.SingleOrDefault(x => x.Code == e.Data.Code);
                    }
                    else
                    {
                        CaptionerAreaChanged?.Invoke(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Secondary screen reset event, reapplies the screen properties and redraws the captions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecondaryScreenResetEventArgs_OnSecondaryScreenResetEvent(object sender, System.EventArgs e)
        {
            // Restyles every window with no property name, so all settings apply, then queues a
            // full rebuild of the caption text.
            ChangeSecondaryScreenProperties();
            ThrottledSessionSettingsChangedMethod();
        }

        /// <summary>
        /// Application settings property changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void ApplicationSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender must be the ApplicationSettingsDomainModel. The five display settings are
            // copied into Model first, because ChangeSecondaryScreenProperties reads them from
            // there.
            ApplicationSettingsDomainModel applicationSettings = sender as ApplicationSettingsDomainModel;

            Model.BackgroundColor = applicationSettings.BackgroundColor;
            Model.ForegroundColor = applicationSettings.ForegroundColor;
            Model.FrameColor = applicationSettings.FrameColor;
            Model.FontName = applicationSettings.FontName;
            Model.FontWeight = applicationSettings.FontWeight;

            // Passing the changed property's name restyles only what that property affects.
            ChangeSecondaryScreenProperties(e.PropertyName);
        }

        /// <summary>
        /// Change Captioner Screen Properties by given property name
        /// </summary>
        /// <param name="propertyName"></param>
        private void ChangeSecondaryScreenProperties(string propertyName = null)
        {
            // A null or empty name applies every setting. For example "FrameColor" only repaints
            // the first Panel of each window, while "FontWeight" only rebuilds the font of every
            // box.
            if (string.IsNullOrEmpty(propertyName) || propertyName == "FrameColor")
            {
                foreach (Form captionerForm in captionerForms)
                {
                    Panel mainPanel = captionerForm.Controls.OfType<Panel>().FirstOrDefault();

                    if (mainPanel != null)
                    {
                        mainPanel.BackColor = Model.FrameColor;
                    }
                }
            }

            // The foreground color is applied only while the session shows the foreground color.
            // Otherwise each box keeps its current ForeColor.
            bool isForegroundColor = ApplicationContext.Instance.Session.ShowForegroundColor;

            foreach (var richTextBox in richTextBoxes)
            {
                if (string.IsNullOrEmpty(propertyName) || propertyName == "BackgroundColor")
                {
                    richTextBox.BackColor = Model.BackgroundColor;
                }

                if (isForegroundColor && (string.IsNullOrEmpty(propertyName) || propertyName == "ForegroundColor"))
                {
                    richTextBox.ForeColor = Model.ForegroundColor;
                }

                if (string.IsNullOrEmpty(propertyName) || propertyName == "FontName" || propertyName == "FontWeight")
                {
                    // A new Font needs both the name and the weight, so a change to either
                    // rebuilds it from both current Model values.
                    richTextBox.Font = new System.Drawing.Font(Model.FontName, Model.FontWeight);
                }
            }
        }

        /// <summary>
        /// Items changed event for line
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the session's line collection queues the incremental update rather
            // than a full rebuild.
            ThrottledSessionMethod();
        }

        /// <summary>
        /// Keyboard name changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_KeyboardNameChanged(object sender, SetupNavigationKeyboardModelEventArgs e)
        {
            // The edited row becomes the active keyboard, and its new name is copied to the domain
            // keyboard it wraps. A row without a domain model is only selected.
            Model.ActiveKeyboard = e.Data;

            KeyboardDevice keyboard = Model.ActiveKeyboard.DomainModel;

            if (keyboard != null)
            {
                keyboard.Name = e.Data.Name;
            }
        }

        /// <summary>
        /// Captioner name changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_CaptionerNameChanged(object sender, SetupNavigationCaptionerModelEventArgs e)
        {
            // Rows without data or without a domain model are ignored.
            if (e.Data == null || e.Data.DomainModel == null) return;

            Model.ActiveCaptioner = e.Data;

            // Keyboards are renamed first because they are matched on the domain model's old name.
            // Once the domain name is overwritten below, no keyboard would match any more.
            foreach (KeyboardDevice keyboard in ApplicationContext.Instance.Model.Keyboards.Items.Where(x => x.KeyboardCaptionerName == e.Data.DomainModel.Name))
            {
                keyboard.KeyboardCaptionerName = e.Data.Name;
            }

            e.Data.DomainModel.Name = e.Data.Name;

            // The session captioner is found by Id rather than by name, because its name stays the
            // old one until it is set here.
            CaptionerDomainModel captioner = ApplicationContext.Instance.Session.Captioners.Items.LastOrDefault(x => x.Id == e.Data.DomainModel.Id);

            if (captioner != null)
            {
                captioner.Name = e.Data.Name;
            }

            // Both stores are saved, so the model and the session keep the same captioner names.
            ApplicationContext.Instance.Model.Save();
            ApplicationContext.Instance.Session.Save();
        }

        /// <summary>
        /// Add new captioner from the dialog
        /// </summary>
        private void View_AddCaptionerActivated(object sender, SetupNavigationCaptionerModelEventArgs e)
        {
            // The new Id is one more than the Id of the last item in the collection, or 1 when the
            // collection is empty. The area is the highest ActiveAreaId in use, or 1 when there is
            // none or all are zero. For areas 2 and 3, the new captioner gets area 3.
            int maxId = Model.CaptionerCollectionDomainModel.Items.LastOrDefault()?.Id ?? 0;
            int maxArea = Model.CaptionerCollectionDomainModel.Items.Select(c => c.ActiveAreaId).DefaultIfEmpty(0).Max();

            // The captioner starts Offline; it only goes Online when a keyboard is assigned to it.
            CaptionerDomainModel captioner = new CaptionerDomainModel
            {
                Id = maxId + 1,
                Name = e.Data.Name,
                ActiveAreaId = maxArea > 0 ? maxArea : 1,
                IsDefault = false,
                OnlineStatus = OnlineStatusType.Offline
            };

            Model.CaptionerCollectionDomainModel.Add(captioner);

            // The navigation row wraps the new domain object, copying its fields and the list name
            // typed in the dialog.
            SetupNavigationCaptionerModel newCaptioner = new SetupNavigationCaptionerModel(Model.CaptionerCollectionDomainModel)
            {
                Id = captioner.Id,
                Name = captioner.Name,
                ListName = e.Data.ListName,
                Area = captioner.ActiveAreaId,
                IsDefault = captioner.IsDefault,
                StatusType = captioner.OnlineStatus,
                DomainModel = captioner
            };

            Model.Captioners.Add(newCaptioner);
            // The name is also offered in the keyboard grid's captioner choices and in the filter
            // list. It is used as both display text and value there, which is why keyboard
            // assignment matches captioners by name.
            Model.KeyboardCaptioners.Add(new SetupNavigationKeyboardCaptionerModel()
            {
                CaptionerId = newCaptioner.Id,
                Name = newCaptioner.Name,
                Value = newCaptioner.Name,
            });
            Model.KeyboardCaptionerFilter.Add(new SetupNavigationKeyboardCaptionerFilterModel()
            {
                Name = newCaptioner.Name,
                Value = newCaptioner.Name
            });
            Model.ActiveCaptioner = newCaptioner;

            // The captioner is added to the session before both stores are saved, so it is kept in
            // both.
            ApplicationContext.Instance.Session.Captioners.Items.Add(captioner);

            ApplicationContext.Instance.Model.Save();
            ApplicationContext.Instance.Session.Save();
        }

        /// <summary>
        /// View Edit Captioner Activated event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_EditCaptionerActivated(object sender, ObjectNumberEventArgs e)
        {
            // Passes the request on unchanged to whoever listens on this controller.
            EditCaptionerActivated?.Invoke(this, e);
        }

        /// <summary>
        /// Screens changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_ScreensChanged(object sender, OutputDeviceEventArgs e)
        {
            // Screen list refreshes are handled by the static FillScreens, which gets the original
            // sender and arguments.
            SetupNavigationScreenModel.FillScreens(sender, e);
        }

        /// <summary>
        /// Screen status change event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_ScreenStatusChanged(object sender, SetupNavigationScreenStatusModelEventArgs e)
        {
            // The monitor type arrives as a label in English or in the localized language. Any
            // other label leaves the type Unknown.
            ScreenType screenType = ScreenType.Unknown;

            if (e.Data.MonitorTypeString.Equals("Primary") || e.Data.MonitorTypeString.Equals("Primær"))
            {
                screenType = ScreenType.Primary;
            }
            else if (e.Data.MonitorTypeString.Equals("Secondary") || e.Data.MonitorTypeString.Equals("Sekundærs"))
            {
                screenType = ScreenType.Secondary;
            }
            else if (e.Data.MonitorTypeString.Equals("Unused") || e.Data.MonitorTypeString.Equals("Ubrukt"))
            {
                screenType = ScreenType.Unused;
            }

            // The target screen is found by Code, and the domain screens are matched to it by
            // Name.
            SetupNavigationScreenModel activeScreen = Model.Screens.FirstOrDefault(x => x.Code == e.Data.ActiveDevice);

            var screens = Model.DomainModel.Screens.Items;

            foreach (ScreenDevice screen in screens)
            {
                if (activeScreen != null && screen.Name.Equals(activeScreen.Code))
                {
                    // This finds a screen only when the requested type is Primary and some screen
                    // is already Primary. In that case that screen becomes Unused and the chosen
                    // screen keeps its old type. Otherwise the chosen screen takes the requested
                    // type.
                    var primary = screens.FirstOrDefault(x => x.ScreenType == ScreenType.Primary && x.ScreenType == screenType);

                    if (primary != null)
                    {
                        primary.ScreenType = ScreenType.Unused;
                    }
                    else
                    {
                        screen.ScreenType = screenType;
                    }
                }
            }

            ScreenDevice currentScreen = screens.FirstOrDefault(x => activeScreen != null && x.Name == activeScreen.Code);

            // The Windows Forms screen with the matching device name gives the working area used
            // for the main window and for ActiveScreen.
            Screen s = Array.Find(Screen.AllScreens, x => x.DeviceName.Equals(activeScreen.DisplayName));

            // When no screen is left Primary, for example right after the primary one was set to
            // Unused, the chosen screen is made Primary and the main window moves onto it.
            if (screens.All(x => x.ScreenType != ScreenType.Primary))
            {
                ApplicationContext.Instance.MainForm.WindowState = FormWindowState.Normal;
                ApplicationContext.Instance.MainForm.DesktopLocation = s.WorkingArea.Location;

                if (currentScreen != null)
                {
                    // The handler is attached before ScreenType changes, so it is in place for any
                    // Changed that the assignment raises. CurrentScreen_Changed then detaches it.
                    currentScreen.Changed += CurrentScreen_Changed;
                    currentScreen.ScreenType = ScreenType.Primary;
                }

                // Every other screen is set Unused, and the windows of all non-primary screens are
                // closed. The inner loop repeats for each such screen; later passes find no
                // window, and StopCaptionerScreen does nothing then.
                foreach (ScreenDevice screen in screens.Where(x => x.Name != activeScreen.Code).ToList())
                {
                    screen.ScreenType = ScreenType.Unused;

                    foreach (SetupNavigationScreenModel secondaryScreen in Model.Screens.Where(x => !(x.MonitorType == "Primary" || x.MonitorType == "Primær")).ToList())
                    {
                        StopCaptionerScreen(secondaryScreen);
                    }
                }
            }
            else
            {
                if (currentScreen != null)
                {
                    // While a primary screen remains, only the chosen screen's window is started
                    // or stopped. Primary and Unknown leave the windows as they are.
                    switch (currentScreen.ScreenType)
                    {
                        case ScreenType.Unused:
                            StopCaptionerScreen(activeScreen);
                            break;

                        case ScreenType.Secondary:
                            StartCaptionerScreen(activeScreen);
                            break;
                    }
                }
            }

            // ActiveScreen is replaced by a new model that carries only the working area of the
            // chosen monitor.
            Model.ActiveScreen = new SetupNavigationScreenModel()
            {
                WorkingArea = s.WorkingArea
            };

            // Assigns the same list back to the domain screens collection.
            Model.DomainModel.Screens.Items = screens;
        }

        /// <summary>
        /// Current Screen Changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentScreen_Changed(object sender, System.EventArgs e)
        {
            // Detaches itself from the matching domain screen, so it runs once per subscription.
            // It then maximizes the main window and sets MaximizeBox true and then false, which
            // leaves it false.
            ScreenDevice screen = sender as ScreenDevice;
            ScreenDevice currentDomainScreen = Model.DomainModel.Screens.Items.FirstOrDefault(x => x.Name == screen.Name);

            if (currentDomainScreen != null)
            {
                currentDomainScreen.Changed -= CurrentScreen_Changed;
            }

            ApplicationContext.Instance.MainForm.WindowState = FormWindowState.Maximized;
            ApplicationContext.Instance.MainForm.MaximizeBox = true;
            ApplicationContext.Instance.MainForm.MaximizeBox = false;
        }

        /// <summary>
        /// Start Captioner screen from the dialog
        /// </summary>
        /// <param name="model"></param>
        private void StartCaptionerScreen(SetupNavigationScreenModel model)
        {
            // With no model given, the first screen labeled Secondary in a fresh list from the
            // domain is used. Nothing opens when there is no such screen.
            if (model == null)
            {
                List<SetupNavigationScreenModel> setupNavigationScreens = SetupNavigationScreenModel.FromDomainModel();
                model = setupNavigationScreens.FirstOrDefault(x => x.MonitorType == "Secondary" || x.MonitorType == "Sekundærs");
            }

            if (model == null) return;

            Screen[] monitors = Screen.AllScreens;
            // The monitor is matched by device name, and its bounds and working area place the
            // window.
            Screen monitor = monitors.FirstOrDefault(x => x.DeviceName == model.DisplayName);
            Form captionerForm = captionerForms.FirstOrDefault(x => x.Name == model.Code);

            // A screen without a window gets a new form and a new panel. The settings handlers are
            // removed before they are added, so each stays subscribed once however often this
            // runs.
            if (captionerForm == null)
            {
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlPositionChanged -= SessionSettings_ControlPositionChanged;
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlSizeChanged -= SessionSettings_ControlSizeChanged;
                captionerForm = new Form();
                captionerForms.Add(captionerForm);
                captionerPanel = new Panel();
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlPositionChanged += SessionSettings_ControlPositionChanged;
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlSizeChanged += SessionSettings_ControlSizeChanged;
            }

            RichTextBox richTextBox = new RichTextBox();

            if (captionerForm.IsDisposed)
            {
                captionerForm = new Form();
            }

            // The window is shown, then stretched over the whole monitor without a border. Its
            // Name is set to the screen Code, which later calls use to find it.
            captionerForm.Show();
            captionerForm.Bounds = monitor.Bounds;
            captionerForm.FormBorderStyle = FormBorderStyle.None;
            captionerForm.WindowState = FormWindowState.Maximized;
            captionerForm.DesktopLocation = monitor.WorkingArea.Location;
            captionerForm.Name = model.Code;
            captionerForm.Padding = new Padding(10, 10, 10, 10);
            captionerForm.BackColor = System.Drawing.Color.Black;
            captionerForm.BringToFront();

            // A disposed panel is replaced, using the same remove-then-add step for the handlers.
            if (captionerPanel.IsDisposed)
            {
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlPositionChanged -= SessionSettings_ControlPositionChanged;
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlSizeChanged -= SessionSettings_ControlSizeChanged;
                captionerPanel = new Panel();
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlPositionChanged += SessionSettings_ControlPositionChanged;
                ApplicationContext.Instance.Model.Settings.SessionSettings.ControlSizeChanged += SessionSettings_ControlSizeChanged;
            }

            // Each frame setting is a percentage, and zero is read as 1. So the position and size
            // steps below run for any setting of zero or above.
            int locationX = ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameLocationX == 0 ? 1 : ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameLocationX,
                locationY = ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameLocationY == 0 ? 1 : ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameLocationY,
                height = ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameHeight == 0 ? 1 : ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameHeight,
                width = ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameWidth == 0 ? 1 : ApplicationContext.Instance.Model.Settings.SessionSettings.SecondaryScreenFrameWidth;

            decimal monitorWidth = Convert.ToDecimal(captionerForm.Width), panelWidth = 0;

            if (locationX > 0)
            {
                monitorWidth = Convert.ToDecimal(captionerForm.Width);
                panelWidth = Convert.ToDecimal(locationX) / 100;
            }

            decimal monitorHeight = Convert.ToDecimal(captionerForm.Height), panelHeight = 0;

            if (locationY > 0)
            {
                monitorHeight = Convert.ToDecimal(captionerForm.Height);
                panelHeight = Convert.ToDecimal(locationY) / 100;
            }

            // Uses the same formula as the position handler: LocationX 10 on a window 1920 wide
            // gives x = 192.
            captionerPanel.Location = new System.Drawing.Point((int)(panelWidth * monitorWidth), (int)(panelHeight * monitorHeight));

            // Height and width are the window size minus the given percentage. A width of 25 on a
            // window 1920 wide leaves 1920 - 480 = 1440.
            if (height > 0)
            {
                decimal monitorHeight1 = Convert.ToDecimal(captionerForm.Height);
                decimal panelHeight1 = Convert.ToDecimal(height) / 100;
                captionerPanel.Height = (int)(monitorHeight1 - (panelHeight1 * monitorHeight1));
            }

            if (width > 0)
            {
                decimal monitorWidth1 = Convert.ToDecimal(captionerForm.Width);
                decimal panelWidth1 = Convert.ToDecimal(width) / 100;
                captionerPanel.Width = (int)(monitorWidth1 - (panelWidth1 * monitorWidth1));
            }

            captionerPanel.BackColor = Model.FrameColor;
            captionerPanel.Padding = new Padding(10, 10, 10, 10);
            captionerPanel.AutoSize = false;
            captionerPanel.AutoSizeMode = AutoSizeMode.GrowOnly;
            // The panel never drops below 200 by 200, whatever the percentages give.
            captionerPanel.MinimumSize = new System.Drawing.Size(200, 200);

            if (richTextBox.IsDisposed)
            {
                richTextBox = new RichTextBox();
            }

            if (monitors.Length > 2)
            {
                foreach (Screen monitor1 in monitors.Where(x => x.DeviceName == model.DisplayName && !x.Primary))
                {
                    richTextBox.Clear();
                }
            }

            // Docking fills the panel, so the fixed Size set below does not decide the box's final
            // size.
            richTextBox.BringToFront();
            richTextBox.BackColor = Model.BackgroundColor;
            richTextBox.BorderStyle = BorderStyle.Fixed3D;
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.HideSelection = false;
            richTextBox.ScrollBars = RichTextBoxScrollBars.None;
            richTextBox.Location = new System.Drawing.Point(0, 0);
            // The box takes the screen Code as its Name, which is how StopCaptionerScreen finds it
            // in richTextBoxes.
            richTextBox.Name = model.Code;
            richTextBox.Size = new System.Drawing.Size(964, 575);
            richTextBox.TabIndex = 0;
            richTextBox.ForeColor = Model.ForegroundColor;
            richTextBox.Font = new System.Drawing.Font(Model.FontName, Model.FontWeight);
            richTextBox.ReadOnly = true;

            // Mono wraps text added before the box has a handle at a narrow width and keeps it so.
            richTextBox.CreateControl();

            // The text is filled from the latest non-deleted version of each session line, in
            // order of creation time.
            List<LineChangedMessage> replays = GetSessionReplayList();
            bool isForegroundColorOnSpeakerText = ApplicationContext.Instance.Session.ShowForegroundColor;
            bool isShowSpeakerName = ApplicationContext.Instance.Session.ShowSpeakerName;

            replays = replays
                .Where(x => !x.Line.IsDeleted)
                    .Where(x => x.Line.Text != null)
                    .OrderBy(x => x.Line.CreatedTimestamp)
                    .ToList();

            foreach (var line in replays.Where(x => x.Line.Text != null))
            {
                // With speaker names on, each line starts with the speaker name and ": " in the
                // speaker's color, followed by the text in the foreground color or in yellow. The
                // color string is the ARGB integer written by GetSessionReplayList, so int.Parse
                // turns it back into a Color.
                if (isShowSpeakerName)
                {
                    richTextBox.SelectionStart = richTextBox.Text.Length;
                    richTextBox.SelectionLength = line.Line.Speaker.Name.Length + 2;
                    richTextBox.SelectionColor = System.Drawing.Color.FromArgb(int.Parse(line.Line.Speaker.Color));
                    richTextBox.AppendText(line.Line.Speaker.Name + ": ");
                    richTextBox.SelectionColor = isForegroundColorOnSpeakerText ? ApplicationContext.Instance.Model.Settings.ApplicationSettings.ForegroundColor : System.Drawing.Color.Yellow;
                    richTextBox.AppendText(line.Line.Text + "\n");
                }
                else
                {
                    richTextBox.AppendText(line.Line.Text + "\n");
                }
            }

            // The caret goes to the end, and the box scrolls there when it has more than one line,
            // so the newest caption is in view.
            richTextBox.SelectionStart = richTextBox.Text.Length;
            captionerPanel.Controls.Add(richTextBox);
            // The box must be in richTextBoxes for the throttled updates and the restyling to
            // reach it.
            richTextBoxes.Add(richTextBox);
            captionerForm.Controls.Add(captionerPanel);

            if (richTextBox.Lines.Length > 1)
            {
                richTextBox.ScrollToCaret();
            }

            captionerForm.MaximizeBox = false;
            captionerForm.MinimizeBox = false;
        }

        /// <summary>
        /// Stop Captioner screen from the dialog
        /// </summary>
        /// <param name="model"></param>
        private void StopCaptionerScreen(SetupNavigationScreenModel model)
        {
            // Leaving F7 disposes its view and with it the controller that opened the window, so the
            // window is looked up among the open forms.
            Form captionerForm = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Name == model.Code);

            // When the window is found, it is disposed, and both the box with the same Code and
            // the form are dropped from this controller's lists. A missing window leaves the lists
            // unchanged.
            if (captionerForm != null)
            {
                captionerForm.Hide();
                captionerForm.Dispose();
                RichTextBox item = richTextBoxes.FirstOrDefault(x => x.Name == model.Code);
                richTextBoxes.Remove(item);
                captionerForms.Remove(captionerForm);
            }
        }

        /// <summary>
        /// List for Captioner Chenged event handled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_ListForCaptionerChanged(object sender, SetupNavigationListModelEventArgs e)
        {
            // The captioner is found by Id, and SingleOrDefault throws if two captioners share it.
            // ActiveCaptioner becomes null when none matches. The list name is copied to the
            // navigation row, its domain model and the session captioner, and then both stores are
            // saved.
            SetupNavigationCaptionerModel captioner = Model.Captioners.SingleOrDefault(x => x.Id == e.Data.ActiveCaptionerId);
            Model.ActiveCaptioner = captioner;

            if (Model.ActiveCaptioner != null)
            {
                Model.ActiveCaptioner.ListName = e.Data.Value;
            }

            if (captioner != null)
            {
                captioner.DomainModel.ListName = e.Data.Value;
            }

            var sessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.LastOrDefault(x => x.Id == e.Data.ActiveCaptionerId);

            if (sessionCaptioner != null)
            {
                sessionCaptioner.ListName = e.Data.Value;
            }

            ApplicationContext.Instance.Model.Save();
            ApplicationContext.Instance.Session.Save();
        }

        /// <summary>
        /// Captioner Area has been Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_CaptionerAreaChanged(object sender, SetupNavigationCaptionerModelEventArgs e)
        {
            // The new area goes to the domain model and to the session captioner with the same Id,
            // which must exist. Then both stores are saved and listeners are told.
            if (e.Data != null)
            {
                SetupNavigationCaptionerModel captioner = e.Data;
                captioner.DomainModel.ActiveAreaId = captioner.Area;
                CaptionerDomainModel sessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.LastOrDefault(x => x.Id == e.Data.Id);
                sessionCaptioner.ActiveAreaId = captioner.Area;

                ApplicationContext.Instance.Model.Save();
                ApplicationContext.Instance.Session.Save();

                CaptionerAreaChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Checkbox show speaker name has been Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Session_ShowSpeakerNameChanged(object sender, CheckboxCheckedChangedEventArgs e)
        {
            // Showing or hiding speaker names changes the format of every line, so a full rebuild
            // is queued.
            ThrottledSessionSettingsChangedMethod();
        }

        /// <summary>
        /// Checkbox use foreground color on speaker text has been Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Session_ShowForegroundColorChanged(object sender, CheckboxCheckedChangedEventArgs e)
        {
            // The text color of every line depends on this setting, so a full rebuild is queued.
            ThrottledSessionSettingsChangedMethod();
        }

        /// <summary>
        /// Get replay list with the latest, not deleted version of each line
        /// </summary>
        /// <returns></returns>
        private List<LineChangedMessage> GetSessionReplayList()
        {
            return ApplicationContext.Instance.Session.SessionLocal.Items.GroupBy(item => new { item.AreaId, item.LineId }).SelectMany(lineGroup =>
                            lineGroup.OrderByDescending(x => x.ChangeTimestamp).Take(1),
                            (lineGroup, lastItem) => new { lineGroup, lastItem }).Where(a => !a.lastItem.IsDeleted)
                         .Select(a =>
                         {
                             // The speaker is looked up first among speakers with an Ordinal and
                             // then among those without. If neither has the Id, Speaker is null.
                             // The color is stored as the ARGB integer in text, LineId is shifted
                             // down by one, and Timestamp is built from ChangeTimestamp as ticks.
                             Line line = new Line()
                             {
                                 CaptionerId = a.lastItem.CaptionerId,
                                 Speaker = ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal != null).Select(x => new Models.Bluetooth.Speaker()
                                 {
                                     Name = x.Name,
                                     SpeakerId = x.Id,
                                     Color = x.Color.ToArgb().ToString()
                                 }).SingleOrDefault(x => x.SpeakerId == a.lastItem.SpeakerId) ??
                                           ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal == null).Select(x => new Models.Bluetooth.Speaker()
                                           {
                                               Name = x.Name,
                                               SpeakerId = x.Id,
                                               Color = x.Color.ToArgb().ToString()
                                           }).SingleOrDefault(x => x.SpeakerId == a.lastItem.SpeakerId),
                                 LineId = a.lastItem.LineId - 1,
                                 SessionId = 1,
                                 Text = a.lastItem.Text,
                                 Timestamp = new DateTime(a.lastItem.ChangeTimestamp),
                                 IsDeleted = a.lastItem.IsDeleted
                             };

                             var lineChangedMessage = new LineChangedMessage(line);
                             return lineChangedMessage;
                         }).ToList();
        }

        /// <summary>
        /// Add formated line in Rich TextBox
        /// </summary>
        /// <param name="richTextBox"></param>
        /// <param name="line"></param>
        /// <param name="isShowSpeakerName"></param>
        /// <param name="isForegroundColorOnSpeakerText"></param>
        private void AddFormatedRTBLine(RichTextBox richTextBox, Line line, bool isShowSpeakerName, bool isForegroundColorOnSpeakerText)
        {
            // A disposed box is skipped. Each caption takes one row ending in a newline, which is
            // what the incremental update counts on.
            if (!richTextBox.IsDisposed)
            {
                // When the box doesn't already end in a newline, a newline goes in front of the
                // appended text, so the new line starts on its own row.
                bool needsNewline = richTextBox.Text.Length > 0 && richTextBox.Text.Last() != '\n';

                if (isShowSpeakerName)
                {
                    // The speaker prefix takes the speaker's color, and the text after it takes
                    // the foreground color or yellow.
                    richTextBox.SelectionColor = System.Drawing.Color.FromArgb(int.Parse(line.Speaker.Color));
                    richTextBox.AppendText(needsNewline ? "\n" + line.Speaker.Name + ": " : line.Speaker.Name + ": ");
                    richTextBox.SelectionColor = isForegroundColorOnSpeakerText ? ApplicationContext.Instance.Model.Settings.ApplicationSettings.ForegroundColor : System.Drawing.Color.Yellow;
                    richTextBox.AppendText(line.Text + "\n");
                }
                else
                {
                    // Without speaker names, only the text color is set: the foreground color or
                    // yellow.
                    richTextBox.SelectionColor = isForegroundColorOnSpeakerText ? ApplicationContext.Instance.Model.Settings.ApplicationSettings.ForegroundColor : System.Drawing.Color.Yellow;
                    richTextBox.AppendText(needsNewline ? "\n" + line.Text + "\n" : line.Text + "\n");
                }
            }
        }

        /// <summary>
        /// Created on first use and kept for the controller's lifetime.
        /// </summary>
        Throttle sessionSettingsThrottle;
        /// <summary>
        /// Rebuilds the text of all caption text boxes from the replay list
        /// </summary>
        private void ThrottledSessionSettingsChangedMethod()
        {
            // CompareExchange stores the new Throttle only if the field is still null. A racing
            // second call therefore keeps the first instance, and its own is dropped.
            if (sessionSettingsThrottle == null)
                System.Threading.Interlocked.CompareExchange(ref sessionSettingsThrottle, new Throttle(() =>
                {
                    // The rebuild clears each live box and refills it with every current line. The
                    // replay list is read again for each box.
                    foreach (RichTextBox richTextBox in richTextBoxes)
                    {
                        try
                        {
                            if (richTextBox.IsDisposed) continue;
                            // SuspendLayout and the ResumeLayout in finally bracket the refill;
                            // finally runs even when a step throws.
                            richTextBox.SuspendLayout();
                            richTextBox.Clear();

                            List<LineChangedMessage> replays = GetSessionReplayList();
                            bool isForegroundColorOnSpeakerText = ApplicationContext.Instance.Session.ShowForegroundColor;
                            bool isShowSpeakerName = ApplicationContext.Instance.Session.ShowSpeakerName;

                            // The index from Select is not used here, because the lines are
                            // appended in order.
                            List<(int Index, Line Line)> data = replays
                                .Where(x => !x.Line.IsDeleted)
                                .Where(x => x.Line.Text != null)
                                .OrderBy(x => x.Line.CreatedTimestamp)
                                .Select((x, index) => (index, x.Line))
                                .ToList();

                            foreach (var line in data)
                            {
                                AddFormatedRTBLine(richTextBox, line.Line, isShowSpeakerName, isForegroundColorOnSpeakerText);
                            }

                            richTextBox.SelectionStart = richTextBox.Text.Length;

                            if (richTextBox.Lines.Length > 1)
                            {
                                richTextBox.ScrollToCaret();
                            }
                        }
                        finally
                        {
                            richTextBox.ResumeLayout();
                        }
                    }
                }, 100), null);

            // Each call goes to Tick on the one shared Throttle instead of running the rebuild
            // directly.
            sessionSettingsThrottle.Tick();
        }

        /// <summary>
        /// Created on first use in the same way as sessionSettingsThrottle.
        /// </summary>
        Throttle sessionThrottle;
        /// <summary>
        /// Updates only the changed lines of the caption text boxes from the replay list
        /// </summary>
        private void ThrottledSessionMethod()
        {
            if (sessionThrottle == null)
                System.Threading.Interlocked.CompareExchange(ref sessionThrottle, new Throttle(() =>
                {
                    // Compares each box with the current lines and rewrites only what differs. Row
                    // i of the box is taken to hold line i.
                    foreach (RichTextBox richTextBox in richTextBoxes)
                    {
                        if (richTextBox.IsDisposed) continue;

                        try
                        {
                            richTextBox.SuspendLayout();
                            List<LineChangedMessage> replays = GetSessionReplayList();
                            bool isForegroundColorOnSpeakerText = ApplicationContext.Instance.Session.ShowForegroundColor;
                            bool isShowSpeakerName = ApplicationContext.Instance.Session.ShowSpeakerName;

                            List<(int Index, Line Line)> data = replays
                                .Where(x => !x.Line.IsDeleted)
                                .Where(x => x.Line.Text != null)
                                .OrderBy(x => x.Line.CreatedTimestamp)
                                .Select((x, index) => (index, x.Line))
                                .ToList();

                            int startIndex = 0;

                            // A trailing newline leaves one empty row in Lines, hence the minus
                            // one. With three lines shown, Lines has four entries. If the lines
                            // drop to two, 2 < 3, so the whole text is rebuilt instead, and the
                            // loop over boxes ends, leaving the rest to that rebuild.
                            if (data.Count < richTextBox.Lines.Length - 1)
                            {
                                ThrottledSessionSettingsChangedMethod();
                                break;
                            }

                            foreach (var line in data)
                            {
                                // The expected row is "Name: text" or just the text, which matches
                                // what AddFormatedRTBLine writes.
                                string expectedLine = isShowSpeakerName ? $"{line.Line.Speaker.Name}: {line.Line.Text}" : line.Line.Text;

                                // Rows past the end of the box are appended, and rows that differ
                                // are rewritten in place.
                                if (line.Index >= richTextBox.Lines.Length)
                                {
                                    AddFormatedRTBLine(richTextBox, line.Line, isShowSpeakerName, isForegroundColorOnSpeakerText);
                                }
                                else if (!expectedLine.Equals(richTextBox.Lines[line.Index]))
                                {
                                    if (isShowSpeakerName)
                                    {
                                        // The speaker prefix is replaced first, then the rest of
                                        // the old row. For the row "Ann: hel" (length 8) with
                                        // speaker Ann, the prefix is 5 characters, and the
                                        // remaining 3, "hel", are replaced by the new text.
                                        int lengthToUse = line.Line.Speaker.Name.Length + 2;
                                        int remainingTextLength = richTextBox.Lines[line.Index].Length - lengthToUse;
                                        richTextBox.SelectionStart = startIndex;
                                        richTextBox.SelectionLength = lengthToUse;
                                        richTextBox.SelectionColor = System.Drawing.Color.FromArgb(int.Parse(line.Line.Speaker.Color));
                                        richTextBox.SelectedText = line.Line.Speaker.Name + ": ";
                                        richTextBox.SelectionStart = startIndex + lengthToUse;
                                        richTextBox.SelectionLength = remainingTextLength < 0 ? 0 : remainingTextLength;
                                        richTextBox.SelectionColor = isForegroundColorOnSpeakerText ? ApplicationContext.Instance.Model.Settings.ApplicationSettings.ForegroundColor : System.Drawing.Color.Yellow;
                                        // When the line is the box's last (the empty one after the
                                        // trailing newline), a newline is added with the text. This
                                        // keeps the following lines on their own rows.
                                        richTextBox.SelectedText = line.Index == richTextBox.Lines.Length - 1 ? line.Line.Text + "\n" : line.Line.Text;
                                    }
                                    else
                                    {
                                        // Without speaker names, the whole old row is selected and
                                        // replaced by the new text.
                                        int remainingTextLength = richTextBox.Lines[line.Index].Length;
                                        richTextBox.SelectionStart = startIndex;
                                        richTextBox.SelectionLength = richTextBox.Lines[line.Index].Length;
                                        richTextBox.SelectionColor = isForegroundColorOnSpeakerText ? ApplicationContext.Instance.Model.Settings.ApplicationSettings.ForegroundColor : System.Drawing.Color.Yellow;
                                        richTextBox.SelectedText = line.Index == richTextBox.Lines.Length - 1 ? line.Line.Text + "\n" : line.Line.Text;
                                    }
                                }

                                // startIndex is the character offset of the next row, assuming
                                // this row now holds the expected text and one newline. After
                                // "Ann: hi" (7 characters), the next row starts 8 further on.
                                startIndex = startIndex + expectedLine.Length + 1;
                            }

                            // Leaves the caret at the end of the text after patching.
                            richTextBox.SelectionStart = richTextBox.Text.Length;
                        }
                        finally
                        {
                            richTextBox.ResumeLayout();
                        }
                    }
                }, 100), null);

            // Each call goes to Tick on the one shared Throttle instead of running the update
            // directly.
            sessionThrottle.Tick();
        }
    }
}
