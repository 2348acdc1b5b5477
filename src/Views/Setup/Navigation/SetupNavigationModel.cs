/*
 * Builds the view-model for the navigation setup screen from the application-wide
 * `ApplicationContext.Instance` model and session, and keeps the screen-device list in that model
 * in line with the displays Windows reports. Every property setter follows one pattern: it
 * compares the new value with the current one, stores it, and raises `OnPropertyChanged` with the
 * property name and the old and new values. `SetupNavigationModel.FromDomainModel` copies settings
 * by value and keeps the domain objects by reference. `SetupNavigationScreenModel.FillScreens`
 * updates the domain screen collection that `SetupNavigationScreenModel.FromDomainModel` later
 * projects into plain screen rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Setup.Navigation.Validators;
using wd = WindowsDisplayAPI;
using WindowsDisplayAPI.DisplayConfig;
using static BeltaFen.Desktop.LocalResource;

namespace BeltaFen.Desktop.Views.Setup.Navigation {
    /// <summary>
    /// The FluentValidation attribute ties this model to `SetupNavigationModelValidator`, so its
    /// validation rules live in that type and not here. The class is a bindable snapshot:
    /// collection properties hold converted row models, and several `*DomainModel` properties hold
    /// the live domain objects those rows were built from.
    /// </summary>
    [Validator(typeof(SetupNavigationModelValidator))]
    internal class SetupNavigationModel : ModelBase {
      /// <summary>
      /// Hiding the backing field in the debugger leaves only the property visible, so each value
      /// appears once when inspecting the object.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private MainDomainModel _domainModel;
      /// <summary>
      /// Reference to the whole main domain model. The static `Equals(object, object)` check
      /// returns early when both values are null or equal, so assigning the current value again
      /// raises no notification. `before` and `after` are read through the getter, so the event
      /// carries the old and new stored values.
      /// </summary>
      internal MainDomainModel DomainModel {
        get {
          return this._domainModel;
        }
        set {
          if (Equals(this._domainModel, value)) {
            return;
          }
          var before = this.DomainModel;
          this._domainModel = value;
          var after = this.DomainModel;
          this.OnPropertyChanged("DomainModel", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private SessionDomainModel _sessionDomainModel;
      /// <summary>
      /// Live session object, kept by reference so code holding this model can reach session state
      /// beyond the `ShowSpeakerName` copy taken at build time.
      /// </summary>
      internal SessionDomainModel SessionDomainModel {
        get {
          return this._sessionDomainModel;
        }
        set {
          if (Equals(this._sessionDomainModel, value)) {
            return;
          }
          var before = this.SessionDomainModel;
          this._sessionDomainModel = value;
          var after = this.SessionDomainModel;
          this.OnPropertyChanged("SessionDomainModel", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private SetupNavigationCaptionerModel _activeCaptioner;
      /// <summary>
      /// The currently selected captioner row. Nothing in `FromDomainModel` sets it, so it starts
      /// as null until assigned.
      /// </summary>
      public SetupNavigationCaptionerModel ActiveCaptioner {
        get {
          return this._activeCaptioner;
        }
        set {
          if (Equals(this._activeCaptioner, value)) {
            return;
          }
          var before = this.ActiveCaptioner;
          this._activeCaptioner = value;
          var after = this.ActiveCaptioner;
          this.OnPropertyChanged("ActiveCaptioner", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationCaptionerModel> _captioners;
      /// <summary>
      /// Replacing the whole collection raises this property's change event. Adding to or removing
      /// from the existing collection raises only the collection's own `CollectionChanged`, not
      /// this notification.
      /// </summary>
      public ObservableCollection<SetupNavigationCaptionerModel> Captioners {
        get {
          return this._captioners;
        }
        set {
          if (Equals(this._captioners, value)) {
            return;
          }
          var before = this.Captioners;
          this._captioners = value;
          var after = this.Captioners;
          this.OnPropertyChanged("Captioners", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private CaptionerCollectionDomainModel _captionersDomainModel;
      /// <summary>
      /// Same object as `mainModel.Captioners`, which is also the source of the `Captioners`,
      /// `KeyboardCaptionerFilter` and `KeyboardCaptioners` rows. Changes made through it are not
      /// pushed into those rows automatically.
      /// </summary>
      internal CaptionerCollectionDomainModel CaptionerCollectionDomainModel {
        get {
          return this._captionersDomainModel;
        }
        set {
          if (Equals(this._captionersDomainModel, value)) {
            return;
          }
          var before = this.CaptionerCollectionDomainModel;
          this._captionersDomainModel = value;
          var after = this.CaptionerCollectionDomainModel;
          this.OnPropertyChanged("CaptionerCollectionDomainModel", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationCaptionerStatusModel> _captionerStatuses;
      /// <summary>
      /// Filled from an enum by `SetupNavigationCaptionerStatusModel.FromEnum`, so its contents do
      /// not depend on the domain data.
      /// </summary>
      public ObservableCollection<SetupNavigationCaptionerStatusModel> CaptionerStatuses {
        get {
          return this._captionerStatuses;
        }
        set {
          if (Equals(this._captionerStatuses, value)) {
            return;
          }
          var before = this.CaptionerStatuses;
          this._captionerStatuses = value;
          var after = this.CaptionerStatuses;
          this.OnPropertyChanged("CaptionerStatuses", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private SetupNavigationKeyboardModel _activeKeyboard;
      /// <summary>
      /// Selected keyboard row. Like `ActiveCaptioner`, it is left null by `FromDomainModel`.
      /// </summary>
      public SetupNavigationKeyboardModel ActiveKeyboard {
        get {
          return this._activeKeyboard;
        }
        set {
          if (Equals(this._activeKeyboard, value)) {
            return;
          }
          var before = this.ActiveKeyboard;
          this._activeKeyboard = value;
          var after = this.ActiveKeyboard;
          this.OnPropertyChanged("ActiveKeyboard", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationKeyboardModel> _keyboards;
      public ObservableCollection<SetupNavigationKeyboardModel> Keyboards {
        get {
          return this._keyboards;
        }
        set {
          if (Equals(this._keyboards, value)) {
            return;
          }
          var before = this.Keyboards;
          this._keyboards = value;
          var after = this.Keyboards;
          this.OnPropertyChanged("Keyboards", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private KeyboardDeviceCollectionDomainModel _keyboardCollectionDomainModel;
      /// <summary>
      /// Live keyboard collection from `mainModel.Keyboards`. `Keyboards` is built by a
      /// parameterless `FromDomainModel` call and not from this reference.
      /// </summary>
      public KeyboardDeviceCollectionDomainModel KeyboardCollectionDomainModel {
        get {
          return this._keyboardCollectionDomainModel;
        }
        set {
          if (Equals(this._keyboardCollectionDomainModel, value)) {
            return;
          }
          var before = this.KeyboardCollectionDomainModel;
          this._keyboardCollectionDomainModel = value;
          var after = this.KeyboardCollectionDomainModel;
          this.OnPropertyChanged("KeyboardCollectionDomainModel", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationKeyboardCaptionerFilterModel> _keyboardCaptionerFilter;
      public ObservableCollection<SetupNavigationKeyboardCaptionerFilterModel> KeyboardCaptionerFilter {
        get {
          return this._keyboardCaptionerFilter;
        }
        set {
          if (Equals(this._keyboardCaptionerFilter, value)) {
            return;
          }
          var before = this.KeyboardCaptionerFilter;
          this._keyboardCaptionerFilter = value;
          var after = this.KeyboardCaptionerFilter;
          this.OnPropertyChanged("KeyboardCaptionerFilter", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationKeyboardCaptionerModel> _keyboardCaptioners;
      public ObservableCollection<SetupNavigationKeyboardCaptionerModel> KeyboardCaptioners {
        get {
          return this._keyboardCaptioners;
        }
        set {
          if (Equals(this._keyboardCaptioners, value)) {
            return;
          }
          var before = this.KeyboardCaptioners;
          this._keyboardCaptioners = value;
          var after = this.KeyboardCaptioners;
          this.OnPropertyChanged("KeyboardCaptioners", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationScreenModel> _screens;
      public ObservableCollection<SetupNavigationScreenModel> Screens {
        get {
          return this._screens;
        }
        set {
          if (Equals(this._screens, value)) {
            return;
          }
          var before = this.Screens;
          this._screens = value;
          var after = this.Screens;
          this.OnPropertyChanged("Screens", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private SetupNavigationScreenModel _activeScreen;
      /// <summary>
      /// Selected screen row, null until something assigns it.
      /// </summary>
      public SetupNavigationScreenModel ActiveScreen {
        get {
          return this._activeScreen;
        }
        set {
          if (Equals(this._activeScreen, value)) {
            return;
          }
          var before = this.ActiveScreen;
          this._activeScreen = value;
          var after = this.ActiveScreen;
          this.OnPropertyChanged("ActiveScreen", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ScreenDeviceCollectionDomainModel _screenDeviceCollectionDomainModel;
      /// <summary>
      /// The screen collection that `FillScreens` adds to and removes from. The `Screens` rows are
      /// a snapshot of it taken when the model was built.
      /// </summary>
      public ScreenDeviceCollectionDomainModel ScreenDeviceCollectionDomainModel {
        get {
          return this._screenDeviceCollectionDomainModel;
        }
        set {
          if (Equals(this._screenDeviceCollectionDomainModel, value)) {
            return;
          }
          var before = this.ScreenDeviceCollectionDomainModel;
          this._screenDeviceCollectionDomainModel = value;
          var after = this.ScreenDeviceCollectionDomainModel;
          this.OnPropertyChanged("ScreenDeviceCollectionDomainModel", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationScreenStatusModel> _monitorStatuses;
      /// <summary>
      /// Screen status choices, built from an enum and independent of the attached displays.
      /// </summary>
      public ObservableCollection<SetupNavigationScreenStatusModel> MonitorStatuses {
        get {
          return this._monitorStatuses;
        }
        set {
          if (Equals(this._monitorStatuses, value)) {
            return;
          }
          var before = this.MonitorStatuses;
          this._monitorStatuses = value;
          var after = this.MonitorStatuses;
          this.OnPropertyChanged("MonitorStatuses", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationListFilterModel> _listFilter;
      public ObservableCollection<SetupNavigationListFilterModel> ListFilter {
        get {
          return this._listFilter;
        }
        set {
          if (Equals(this._listFilter, value)) {
            return;
          }
          var before = this.ListFilter;
          this._listFilter = value;
          var after = this.ListFilter;
          this.OnPropertyChanged("ListFilter", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationListModel> _lists;
      public ObservableCollection<SetupNavigationListModel> Lists {
        get {
          return this._lists;
        }
        set {
          if (Equals(this._lists, value)) {
            return;
          }
          var before = this.Lists;
          this._lists = value;
          var after = this.Lists;
          this.OnPropertyChanged("Lists", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ObservableCollection<SetupNavigationSecondScreenModel> _secondScreenLines;
      /// <summary>
      /// Filled by `SetupNavigationSecondScreenModel.SessionMessages()`, which returns the
      /// collection directly, unlike the other lists that are wrapped in a new
      /// `ObservableCollection` here.
      /// </summary>
      public ObservableCollection<SetupNavigationSecondScreenModel> SecondScreenLines {
        get {
          return this._secondScreenLines;
        }
        set {
          if (Equals(this._secondScreenLines, value)) {
            return;
          }
          var before = this.SecondScreenLines;
          this._secondScreenLines = value;
          var after = this.SecondScreenLines;
          this.OnPropertyChanged("SecondScreenLines", before, after);
        }
      }


      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private Color _backgroundColor;
      /// <summary>
      /// `Color` equality compares the ARGB value together with the colour's name and known-colour
      /// state. A named colour and an ARGB colour with the same components therefore count as
      /// different and raise a change.
      /// </summary>
      public Color BackgroundColor {
        get {
          return this._backgroundColor;
        }
        set {
          if (this._backgroundColor == value) {
            return;
          }
          var before = this.BackgroundColor;
          this._backgroundColor = value;
          var after = this.BackgroundColor;
          this.OnPropertyChanged("BackgroundColor", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private Color _foregroundColor;
      public Color ForegroundColor {
        get {
          return this._foregroundColor;
        }
        set {
          if (this._foregroundColor == value) {
            return;
          }
          var before = this.ForegroundColor;
          this._foregroundColor = value;
          var after = this.ForegroundColor;
          this.OnPropertyChanged("ForegroundColor", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private Color _frameColor;
      public Color FrameColor {
        get {
          return this._frameColor;
        }
        set {
          if (this._frameColor == value) {
            return;
          }
          var before = this.FrameColor;
          this._frameColor = value;
          var after = this.FrameColor;
          this.OnPropertyChanged("FrameColor", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private string _fontName;
      /// <summary>
      /// Ordinal comparison is case-sensitive, so changing only the letter case of the font name
      /// still raises a change. Two nulls compare equal and are ignored.
      /// </summary>
      public string FontName {
        get {
          return this._fontName;
        }
        set {
          if (string.Equals(this._fontName, value, StringComparison.Ordinal)) {
            return;
          }
          var before = this.FontName;
          this._fontName = value;
          var after = this.FontName;
          this.OnPropertyChanged("FontName", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private int _fontWeight;
      /// <summary>
      /// Plain integer weight copied from application settings. The setter does not check its
      /// range.
      /// </summary>
      public int FontWeight {
        get {
          return this._fontWeight;
        }
        set {
          if (this._fontWeight == value) {
            return;
          }
          var before = this.FontWeight;
          this._fontWeight = value;
          var after = this.FontWeight;
          this.OnPropertyChanged("FontWeight", before, after);
        }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _showSpeakerName;
      /// <summary>
      /// Copied from the session at build time. Later changes on the session are not reflected
      /// unless the model is rebuilt.
      /// </summary>
      public bool ShowSpeakerName {
        get {
          return this._showSpeakerName;
        }
        set {
          if (this._showSpeakerName == value) {
            return;
          }
          var before = this.ShowSpeakerName;
          this._showSpeakerName = value;
          var after = this.ShowSpeakerName;
          this.OnPropertyChanged("ShowSpeakerName", before, after);
        }
      }

      /// <summary>
      /// Nine fixed choices keyed 1 to 9. Each label is the localized "Area" string plus the
      /// number; for key 3 that is the resource text followed by " 3". The labels are resolved once
      /// per instance when it is created, using the UI culture in effect at that moment. The getter
      /// is read-only, but the list itself can still be changed.
      /// </summary>
      public List<KeyValuePair<int, String>> Areas { get; } = new List<KeyValuePair<int, String>> {
        new KeyValuePair<int, string>(1, $"{ResourceManager.GetString("Area")} 1"),
        new KeyValuePair<int, string>(2, $"{ResourceManager.GetString("Area")} 2"),
        new KeyValuePair<int, string>(3, $"{ResourceManager.GetString("Area")} 3"),
        new KeyValuePair<int, string>(4, $"{ResourceManager.GetString("Area")} 4"),
        new KeyValuePair<int, string>(5, $"{ResourceManager.GetString("Area")} 5"),
        new KeyValuePair<int, string>(6, $"{ResourceManager.GetString("Area")} 6"),
        new KeyValuePair<int, string>(7, $"{ResourceManager.GetString("Area")} 7"),
        new KeyValuePair<int, string>(8, $"{ResourceManager.GetString("Area")} 8"),
        new KeyValuePair<int, string>(9, $"{ResourceManager.GetString("Area")} 9")
      };

      /// <summary>
      /// Reads the global main model and session once and builds a fully populated instance in a
      /// single object initializer. The captioner and list collections are each converted by their
      /// row types' `FromDomainModel` methods. Colour and font settings are copied by value from
      /// `ApplicationSettings`. The domain objects are stored as references, so edits made through
      /// them reach shared application state. Each setter in the initializer raises
      /// `OnPropertyChanged` as it runs, because every new value differs from the field default.
      /// </summary>
      internal static SetupNavigationModel FromDomainModel() {
        MainDomainModel mainModel = ApplicationContext.Instance.Model;
        SessionDomainModel session = ApplicationContext.Instance.Session;
        // Reached through `ApplicationContext.Instance.Model` again rather than through
        // `mainModel`. Both paths read the same object at this point.
        ScreenDeviceCollectionDomainModel screens = ApplicationContext.Instance.Model.Screens;
        SetupNavigationModel result = new SetupNavigationModel {
          Captioners = new ObservableCollection<SetupNavigationCaptionerModel>(SetupNavigationCaptionerModel.FromDomainModel(mainModel.Captioners)),
          CaptionerStatuses = new ObservableCollection<SetupNavigationCaptionerStatusModel>(SetupNavigationCaptionerStatusModel.FromEnum()),
          Keyboards = new ObservableCollection<SetupNavigationKeyboardModel>(SetupNavigationKeyboardModel.FromDomainModel()),
          KeyboardCaptionerFilter = new ObservableCollection<SetupNavigationKeyboardCaptionerFilterModel>(SetupNavigationKeyboardCaptionerFilterModel.FromDomainModel(mainModel.Captioners)),
          KeyboardCaptioners = new ObservableCollection<SetupNavigationKeyboardCaptionerModel>(SetupNavigationKeyboardCaptionerModel.FromDomainModel(mainModel.Captioners)),
          Screens = new ObservableCollection<SetupNavigationScreenModel>(SetupNavigationScreenModel.FromDomainModel()),
          ListFilter = new ObservableCollection<SetupNavigationListFilterModel>(SetupNavigationListFilterModel.FromDomainModel(mainModel.Lists)),
          Lists = new ObservableCollection<SetupNavigationListModel>(SetupNavigationListModel.FromDomainModel(mainModel.Lists)),
          MonitorStatuses = new ObservableCollection<SetupNavigationScreenStatusModel>(SetupNavigationScreenStatusModel.FromEnum()),
          BackgroundColor = ApplicationContext.Instance.Model.Settings.ApplicationSettings.BackgroundColor,
          ForegroundColor = ApplicationContext.Instance.Model.Settings.ApplicationSettings.ForegroundColor,
          FrameColor = ApplicationContext.Instance.Model.Settings.ApplicationSettings.FrameColor,
          FontName = ApplicationContext.Instance.Model.Settings.ApplicationSettings.FontName,
          FontWeight = ApplicationContext.Instance.Model.Settings.ApplicationSettings.FontWeight,
          ScreenDeviceCollectionDomainModel = screens,
          DomainModel = mainModel,
          SecondScreenLines = SetupNavigationSecondScreenModel.SessionMessages(),
          ShowSpeakerName = ApplicationContext.Instance.Session.ShowSpeakerName,
          SessionDomainModel = session,
          CaptionerCollectionDomainModel = mainModel.Captioners,
          KeyboardCollectionDomainModel = mainModel.Keyboards
        };
        // Row selections (`ActiveCaptioner`, `ActiveKeyboard`, `ActiveScreen`) are not set by the
        // initializer, so the caller receives them as null.
        return result;
      }
    }

    /// <summary>
    /// A single display row on the setup screen, validated by
    /// `SetupNavigationScreenModelValidator`. `Code` holds the domain device's `Name`, which
    /// `FillScreens` sets to the display's device path. That makes `Code` the key linking a row
    /// back to its `ScreenDevice`.
    /// </summary>
    [Validator(typeof(SetupNavigationScreenModelValidator))]
    internal class SetupNavigationScreenModel : ModelBase {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private string _friendlyDeviceName;
      public string FriendlyDeviceName {
        get {
          return this._friendlyDeviceName;
        }
        set {
          if (string.Equals(this._friendlyDeviceName, value, StringComparison.Ordinal)) {
            return;
          }
          var before = this.FriendlyDeviceName;
          this._friendlyDeviceName = value;
          var after = this.FriendlyDeviceName;
          this.OnPropertyChanged("FriendlyDeviceName", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private string _displayName;
      public string DisplayName {
        get {
          return this._displayName;
        }
        set {
          if (string.Equals(this._displayName, value, StringComparison.Ordinal)) {
            return;
          }
          var before = this.DisplayName;
          this._displayName = value;
          var after = this.DisplayName;
          this.OnPropertyChanged("DisplayName", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private string _monitorType;
      public string MonitorType {
        get {
          return this._monitorType;
        }
        set {
          if (string.Equals(this._monitorType, value, StringComparison.Ordinal)) {
            return;
          }
          var before = this.MonitorType;
          this._monitorType = value;
          var after = this.MonitorType;
          this.OnPropertyChanged("MonitorType", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private string _code;
      public string Code {
        get {
          return this._code;
        }
        set {
          if (string.Equals(this._code, value, StringComparison.Ordinal)) {
            return;
          }
          var before = this.Code;
          this._code = value;
          var after = this.Code;
          this.OnPropertyChanged("Code", before, after);
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private Rectangle _workingArea;
      /// <summary>
      /// `Rectangle` equality compares X, Y, Width and Height. `FromDomainModel` never sets this
      /// property, so new rows keep `Rectangle.Empty`.
      /// </summary>
      public Rectangle WorkingArea {
        get {
          return this._workingArea;
        }
        set {
          if (this._workingArea == value) {
            return;
          }
          var before = this.WorkingArea;
          this._workingArea = value;
          var after = this.WorkingArea;
          this.OnPropertyChanged("WorkingArea", before, after);
        }
      }

      /// <summary>
      /// Projects the current `Screens.Items` into a new list; later changes to the domain
      /// collection do not appear in it. `MonitorType` is looked up in `SetupNavigationView`'s
      /// resources using the enum member name as the key, so `ScreenType.Primary` looks up
      /// "Primary". A missing key gives null. An empty or null friendly name becomes the literal
      /// "Internal Display".
      /// </summary>
      internal static List<SetupNavigationScreenModel> FromDomainModel() {
        var resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SetupNavigationView));
        var screens = ApplicationContext.Instance.Model.Screens.Items;
        var newScreens = screens.Select(device => new SetupNavigationScreenModel {
          DisplayName = device.DisplayName,
          FriendlyDeviceName = !String.IsNullOrEmpty(device.FriendlyDeviceName) ? device.FriendlyDeviceName : "Internal Display",
          MonitorType = resourceManager.GetString(device.ScreenType.ToString()),
          Code = device.Name
        }).ToList();
        return newScreens;
      }


      /// <summary>
      /// Event handler that brings the domain screen collection in line with the displays currently
      /// attached. Phase one removes entries for screens listed in `e.Data.AllScreens` whose device
      /// name is not among the current display names. Phase two adds a device for each available
      /// display whose path is not yet stored. Domain devices missing from `e.Data.AllScreens` are
      /// never removed, and devices that are already stored are never updated. Their type and
      /// friendly name stay as first recorded, even if the primary display changes.
      /// </summary>
      internal static void FillScreens(object sender, OutputDeviceEventArgs e) {
        var displays = wd.Display.GetDisplays();
        // Names from a second enumeration, used only for the membership test below. Example: if
        // the event lists screens A and B and only A is attached, B alone ends up in
        // `nonExistingDisplays`.
        var realDisplayNames = wd.Display.GetDisplays().Select(x => x.DisplayName).ToList();
        var nonExistingDisplays = e.Data.AllScreens.Where(x => !realDisplayNames.Contains(x.DeviceName)).ToList();
        foreach (var nonExistingDisplay in nonExistingDisplays) {
          // The stale entry is found by `DisplayName` but removed by `Name`. If several devices
          // share that display name, only the first one is removed.
          var device = ApplicationContext.Instance.Model.Screens.Items.FirstOrDefault(x => x.DisplayName == nonExistingDisplay.DeviceName);
          if (device != null)
            ApplicationContext.Instance.Model.Screens.Remove(device.Name);
        }
        foreach (var display in displays) {
          // Displays that are reported but not available are skipped, so they neither get added
          // nor count as present.
          if (!display.IsAvailable)
            continue;
          // This is matched on DevicePath, the same key that becomes Name below. If no display
          // target has that path, the result is null and the device gets the fallback name.
          var pathDisplayTarget = PathDisplayTarget.GetDisplayTargets().FirstOrDefault(x => x.DevicePath == display.DevicePath);
          // Existence is keyed on `DevicePath`. A display whose path is already stored is left
          // untouched, which also prevents duplicates when this handler runs more than once.
          var existingDevice = ApplicationContext.Instance.Model.Screens.Items.FirstOrDefault(x => x.Name == display.DevicePath);
          if (existingDevice == null) {
            // The new device's type comes from `IsGDIPrimary`, so exactly one display added in a
            // pass can be marked `Primary`. Displays added in earlier passes keep whatever type
            // they were given then.
            ApplicationContext.Instance.Model.Screens.Add(new ScreenDevice(null) {
              Name = display.DevicePath,
              FriendlyDeviceName = !String.IsNullOrEmpty(pathDisplayTarget?.FriendlyName) ? pathDisplayTarget.FriendlyName : "Internal Display",
              ScreenType = display.IsGDIPrimary ? ScreenType.Primary : ScreenType.NonPrimary,
              DisplayName = display.DisplayName
            });
          }
        }
      }
    }
  }
