/*
 * Watches the application's Windows messages before they are dispatched, turning raw-input
 * messages into keyboard events and device-change messages into a rebuilt keyboard list. A
 * raw-input message is decoded by Device.HandleMessage and raised through InputDetected. If a
 * handler marks it handled, the next key-down or key-up message is swallowed. Device-change
 * messages tick one shared Throttle. Its callback reconciles the current keyboards with the
 * keyboards and captioners in ApplicationContext's model and session, remembers vanished keyboards
 * in _removedDevices so they can be restored, then replaces the model's keyboard collection and
 * raises DevicesChanged.
 */
using BeltaFen.Desktop.EventArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using BeltaFen.Desktop.Models;
using BeltaFen.RawInput;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Views;
using System.Collections.ObjectModel;
using BeltaFen.Desktop.Native;

namespace BeltaFen.Desktop
{
  /// <summary>
  /// As an IMessageFilter it is offered each message first; returning true from PreFilterMessage
  /// stops the message from being dispatched.
  /// </summary>
  internal class RawInputMessageFilter : IMessageFilter {
    internal event EventHandler<InputDevicesEventArgs> DevicesChanged;
    internal event EventHandler<KeyboardInputEventArgs> InputDetected;

    /// <summary>
    /// Args of the last WM_INPUT message, kept so IsHandled can be read after InputDetected has
    /// run. The as-cast leaves it null when HandleMessage returns something other than keyboard
    /// args.
    /// </summary>
    private KeyboardInputEventArgs _RawInputEventArgs;

    /// <summary>
    /// Returns true only for the first key-down or key-up message after a handled raw-input
    /// message; every other message goes on unchanged.
    /// </summary>
    public virtual bool PreFilterMessage(ref Message m) {
      switch((WM)m.Msg)
      {
        // These cases, and the empty ones after INPUT_DEVICE_CHANGE, do nothing and fall through
        // to return false.
        case WM.CHAR:
        case WM.DEADCHAR:
        case WM.SYSKEYDOWN:
        case WM.SYSKEYUP:
        case WM.SYSDEADCHAR:
        case WM.COMMAND:
        case WM.SYSCOMMAND:
        break;
        case WM.KEYFIRST:
        case WM.KEYUP:

          // The flag is cleared on first use, so one handled raw-input message suppresses exactly
          // one following key message.
          if(_SkipNextKeyEvent)
          {
            _SkipNextKeyEvent = false;
            return true;
          }
          break;
        case WM.INPUT:

          // InputDetected is raised even when the cast gives null, so handlers receive null args
          // for non-keyboard input.
          _RawInputEventArgs = Device.HandleMessage(m.LParam, m.HWnd) as KeyboardInputEventArgs;
          this.InputDetected?.Invoke(this, this._RawInputEventArgs);

          // Only a handler that sets IsHandled arms the skip; null args leave it false.
          this._SkipNextKeyEvent = this._RawInputEventArgs?.IsHandled ?? false;

          break;
        case WM.INPUT_DEVICE_CHANGE:
        case WM.DEVICECHANGE:

          // Both kinds of device message lead to the same throttled rebuild.
          OnDevicesChanged();
        break;
        case WM.SYSCHAR:
        break;
        case WM.KEYLAST:
        break;
        case WM.UNICHAR:
        break;
        case WM.IME_STARTCOMPOSITION:
        break;
        case WM.IME_ENDCOMPOSITION:
        break;
        case WM.IME_COMPOSITION:
        break;
        case WM.INITDIALOG:
        break;
      }

      return false;
    }

    /// <summary>
    /// Turns a raw-input device path into its Enum key under HKLM and returns the device
    /// description. For a name like \\?\A#B#C#{guid}, the first four characters are dropped and the
    /// path becomes System\CurrentControlSet\Enum\A\B\C. The name needs at least four '#' parts,
    /// and the fourth must parse as a Guid, or this throws.
    /// </summary>
    private string GetDeviceInfoFromRegistry(DeviceInfo deviceInfo)
    {
      string[] chunks = deviceInfo.DeviceName.Substring(4).Split('#');
      string deviceClass = chunks[0];
      string deviceVer = chunks[1];
      string deviceKey = chunks[2];
      var globalClassID = new Guid(chunks[3]);

      string regPath = String.Format(@"System\CurrentControlSet\Enum\{0}\{1}\{2}", deviceClass, deviceVer, deviceKey);
      using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regPath))
      {
        // An entry that can't be opened, or a value it lacks, gives no description.
        if (regKey == null) return null;
        string registryClass = (string) regKey.GetValue("Class");
        if (registryClass != null) registryClass = registryClass.ToUpper();
        string deviceDesc = (string) regKey.GetValue("DeviceDesc");
        // A description containing ';' keeps the text after the first ';', so "x;Keyboard" gives
        // "Keyboard". One without ';' is kept whole.
        string[] splitted = deviceDesc?.Split(';');
        if (splitted?.Length > 1) deviceDesc = splitted[1];
        int? capabilities = (int?) regKey.GetValue("Capabilities");
        string driver = (string) regKey.GetValue("Driver");
        string[] hardwareIDs = (string[]) regKey.GetValue("HardwareID");
        string manufacturer = (string) regKey.GetValue("Mfg");
        string[] splittedMfg = manufacturer?.Split(';');
        if (splittedMfg?.Length > 1) manufacturer = splittedMfg[1];
        // Only the description is returned; it is null when the key has no DeviceDesc value.
        return deviceDesc;
      }
    }

    /// <summary>
    /// The throttle and its callback are built on the first call and reused; later calls only tick
    /// it.
    /// </summary>
    private void OnDevicesChanged()
    {
      var t =
             this._Throttle ??
             (
               this._Throttle =
                 new Throttle(() =>
                 {
                   // If GetDevices returns null, result stays empty and the model's keyboards are
                   // replaced by an empty collection.
                   List<DeviceInfo> devices = Device.GetDevices();
                   ObservableCollection<CaptionerDomainModel> captioners =
                     ApplicationContext.Instance.Model.Captioners.Items;
                   ObservableCollection<CaptionerDomainModel> sessionCaptioners =
                     ApplicationContext.Instance.Session.Captioners.Items;
                   // Fixed before the loop. The captioners list itself can grow inside it, at the
                   // Add below, so later devices in the same pass see the captioners added before
                   // them.
                   bool isFirstTimeAppStart = !captioners.Any();
                   List<KeyboardDevice> result = new List<KeyboardDevice>();

                   if(devices != null)
                   {
                     // Sorting by name fixes the index each keyboard gets, and that index feeds
                     // its ordinal and name when no keyboards are known.
                     devices = devices.Where
                     (
                       x => x.DeviceType == DeviceType.Keyboard && !string.IsNullOrEmpty(x.DeviceName)
                     ).OrderBy
                     (
                       x => x.DeviceName
                     ).ToList();

                     ObservableCollection<KeyboardDevice> existingDevices =
                              ApplicationContext.Instance.Model.Keyboards.Items;

                     // Every keyboard that is no longer present is remembered, also when two vanish
                     // together.
                     foreach (KeyboardDevice removedDevice in
                       existingDevices.Where
                       (
                         x => !devices.Any(y => y.DeviceName == x.Code)
                       ))
                     {
                       // A code already remembered is updated in place, so _removedDevices holds
                       // one entry per code with its latest settings.
                       if(_removedDevices.Any(x => x.Code == removedDevice.Code))
                       {
                         KeyboardDevice d = _removedDevices.Find(x => x.Code == removedDevice.Code);

                         d.Name = removedDevice.Name;
                         d.KeyboardModeType = removedDevice.KeyboardModeType;
                         d.KeyboardCaptionerName = removedDevice.KeyboardCaptionerName;
                         d.IsHidden = removedDevice.IsHidden;
                         d.Handle = removedDevice.Handle;
                       }
                       else
                         _removedDevices.Add(removedDevice);
                     }

                     result = devices.Select((device, index) =>
                     {
                       string deviceName = this.GetDeviceInfoFromRegistry(device);

                       // SingleOrDefault throws if two known keyboards share a code.
                       var exists = existingDevices.SingleOrDefault(x => x.Code == device.DeviceName);

                       int? ordinal = null;

                       // Picks the lowest number from 1 to 100 not yet used by a known keyboard;
                       // for ordinals {1,2,4} this gives 3. A keyboard new in this rebuild skips
                       // the numbers given to the new ones before it. If all 100 are used,
                       // FirstOrDefault returns 0.
                       if(existingDevices.Any())
                         ordinal = Enumerable.Range(1, 100).Except(existingDevices.Select(x => x.Ordinal).ToList())
                           .Skip(devices.Take(index).Count(x => !existingDevices.Any(y => y.Code == x.DeviceName))).FirstOrDefault();

                       // Highest captioner Id, or null when there are none.
                       int? id = captioners.OrderBy(x => x.Id).LastOrDefault()?.Id;
                       CaptionerDomainModel captioner = new CaptionerDomainModel();

                       // With no captioners yet, this device creates the default captioner: Id 1,
                       // "Captioner 1", online, area 1. Once it is added to the model, later
                       // devices take the else branch.
                       if (!captioners.Any())
                       {
                         captioner.Id = !captioners.Any() ? 1 : id.HasValue ? id.Value + 1 : 1;
                         captioner.IsDefault = true;

                         if (captioners.Any())
                         {
                           if (!existingDevices.Any())
                             captioner.Name = captioners.FirstOrDefault(x => x.IsDefault)?.Name;
                           else
                             captioner.Name = $"Captioner { captioners.OrderBy(x => x.Id).LastOrDefault()?.Id + 1 }";
                         }
                         else
                           captioner.Name = "Captioner 1";

                         captioner.OnlineStatus = OnlineStatusType.Online;
                         captioner.ActiveAreaId = 1;
                       }
                       else
                       {
                         // Joins the default captioner on first start, when no keyboards were
                         // known, or when exactly nine captioners exist. Example: first start with
                         // three keyboards; the first makes Captioner 1 and the other two join it,
                         // because isFirstTimeAppStart stays true.
                         if (!(!isFirstTimeAppStart && existingDevices.Any()) || captioners.Count() == 9)
                         {
                           captioner = ApplicationContext.Instance.Model.Captioners.Items.FirstOrDefault(x => x.IsDefault);
                           captioner.OnlineStatus = OnlineStatusType.Online;
                         }
                         else
                         {
                           // A keyboard the model does not know gets a new captioner one past the
                           // highest Id, in the area after the highest one, capped at 9. With Ids
                           // {1,2} and areas {1,2}, it gets Id 3, "Captioner 3" and area 3.
                           if (!existingDevices.Any(x => x.Code == device.DeviceName))
                           {
                             var nextActiveAreaId = ApplicationContext.Instance.Model.Captioners.Items.Max(c => c.ActiveAreaId) + 1;
                             captioner.Id = id.Value + 1;
                             captioner.IsDefault = false;
                             captioner.Name = $"Captioner { id.Value + 1 }";
                             captioner.OnlineStatus = OnlineStatusType.Online;
                             captioner.ActiveAreaId = nextActiveAreaId > 9 ? 9 : nextActiveAreaId;
                           }
                           else if (exists != null)
                           {
                             // A known keyboard goes back to the captioner whose name it stores.
                             captioner = ApplicationContext.Instance.Model.Captioners.Items.FirstOrDefault(x => x.Name == exists.KeyboardCaptionerName);
                             captioner.OnlineStatus = OnlineStatusType.Online;
                           }
                         }
                       }

                       // Builds a new entry for any device not in the model; known keyboards are
                       // returned as their existing objects.
                       if (!existingDevices.Any() || exists == null)
                       {
                         KeyboardDevice newKeyboardDevice = new KeyboardDevice();

                         if (!_removedDevices.Any(x => x.Code == device.DeviceName))
                         {
                           newKeyboardDevice.Handle = device.Handle;
                           newKeyboardDevice.Code = device.DeviceName;
                           // Default name and ordinal: one past the highest known ordinal, or
                           // index + 1 when none are known, with a two-digit prefix, e.g. index 0
                           // gives "01 " plus the description. When keyboards are known, ordinal
                           // has a value and replaces both below.
                           newKeyboardDevice.Name = $"{(existingDevices.OrderByDescending(x => x.Ordinal).Any() ? existingDevices.OrderByDescending(x => x.Ordinal).Select(x => x.Ordinal).FirstOrDefault() : index) + 1:D2} {deviceName}";
                           newKeyboardDevice.KeyboardModeType = KeyBindingModeType.Captioner;
                           newKeyboardDevice.IsHidden = false;
                           newKeyboardDevice.KeyboardCaptionerName = captioner.Name;
                           newKeyboardDevice.Ordinal = existingDevices.OrderByDescending(x => x.Ordinal).Any() ? existingDevices.OrderByDescending(x => x.Ordinal).Select(x => x.Ordinal).FirstOrDefault() + 1 : index + 1;

                           if (ordinal.HasValue)
                           {
                             newKeyboardDevice.Name = $"{ordinal.Value:D2} {deviceName}";
                             newKeyboardDevice.Ordinal = ordinal.Value;
                           }

                           captioner.KeyboardCollection.Add(newKeyboardDevice);
                           // A captioner is added to the model and saved only when no captioner of
                           // that name is there yet.
                           if(!captioners.Any(x => x.Name.Equals(captioner.Name)))
                           {
                             ApplicationContext.Instance.Model.Captioners.Add(captioner);
                             ApplicationContext.Instance.Model.Save();
                           }
                           var correctSessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.SingleOrDefault(x => x.Id == captioner.Id);
                           // The session keeps its own captioner list; a captioner missing there
                           // by Id is added, otherwise the keyboard is attached to the matching
                           // session captioner, unless that is the same object.
                           if (correctSessionCaptioner == null)
                           {
                             ApplicationContext.Instance.Session.Captioners.Add(captioner);
                             ApplicationContext.Instance.Session.Save();
                           }
                           else if (correctSessionCaptioner != captioner)
                           {
                             correctSessionCaptioner.KeyboardCollection.Add(newKeyboardDevice);
                           }
                         }
                         else
                         {
                           // A returning keyboard gets back its saved name, mode, hidden state and
                           // captioner name. Its ordinal is chosen again by the same rules, while
                           // its name keeps the old prefix.
                           KeyboardDevice exKey = _removedDevices.FirstOrDefault(x => x.Code == device.DeviceName);
                           newKeyboardDevice.Code = exKey.Code;
                           newKeyboardDevice.Handle = exKey.Handle;
                           newKeyboardDevice.Name = exKey.Name;
                           newKeyboardDevice.KeyboardModeType = exKey.KeyboardModeType;
                           newKeyboardDevice.IsHidden = exKey.IsHidden;
                           newKeyboardDevice.KeyboardCaptionerName = exKey.KeyboardCaptionerName;
                           newKeyboardDevice.Ordinal = existingDevices.OrderByDescending(x => x.Ordinal).Any() ? existingDevices.OrderByDescending(x => x.Ordinal).Select(x => x.Ordinal).FirstOrDefault() + 1 : index + 1;

                           if (ordinal.HasValue)
                           {
                             newKeyboardDevice.Ordinal = ordinal.Value;
                           }

                           var correctCaptioner = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(x => x.Name == newKeyboardDevice.KeyboardCaptionerName);

                           // It is attached only if a captioner with that name still exists and
                           // does not already hold this code.
                           if(correctCaptioner != null)
                             if(!correctCaptioner.KeyboardCollection.Any(x => x.Code.Equals(newKeyboardDevice.Code)))
                             {
                               correctCaptioner.KeyboardCollection.Add(newKeyboardDevice);
                               var correctSessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.FirstOrDefault(x => x.Id == correctCaptioner.Id);
                               // The session captioner is matched by Id; when it is a separate
                               // object, it gets the keyboard as well.
                               if (correctSessionCaptioner != correctCaptioner)
                                 correctSessionCaptioner.KeyboardCollection.Add(newKeyboardDevice);
                             }
                         }

                         return newKeyboardDevice;
                       }
                       else
                       {
                         return existingDevices.FirstOrDefault(x => x.Code == exists.Code);
                       }
                     }).ToList();
                   }

                   // A new collection is built and assigned, replacing the model's keyboard list
                   // rather than editing it in place.
                   ObservableCollection<KeyboardDevice> items = new ObservableCollection<KeyboardDevice>();

                   foreach(var item in result)
                   {
                     items.Add(item);
                   }

                   ApplicationContext.Instance.Model.Keyboards.Items = items;

                   InputDevicesEventArgs e = new InputDevicesEventArgs(result);
                   // Subscribers get the same list that was stored in the model.
                   this.DevicesChanged?.Invoke(this, e);
                   // The captioners just bound are online: their areas are shown at once.
                   CaptionerChangeDetectedEventArgs.TriggerScreenStatusChangeDetectedEvent(this, System.EventArgs.Empty);
                 }, 100)
               );

      // Each device message ticks the shared throttle, which is given the rebuild and 100.
      t.Tick();
    }

    /// <summary>
    /// Entries are updated but not removed here, so a keyboard that is unplugged and returns later
    /// is restored from its last saved settings.
    /// </summary>
    private List<KeyboardDevice> _removedDevices = new List<KeyboardDevice>();
    private bool _SkipNextKeyEvent = false;
    private Views.Throttle _Throttle;
  }
}
