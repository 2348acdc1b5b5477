// Stand-in for the BeltaFen.RawInput library (Windows raw input: RegisterRawInputDevices, GetRawInputData,
// GetRawInputDeviceList), which can't be had here: under Mono no WM_INPUT ever arrives. It is a device stand-in,
// not a rebuild of raw input: it offers two stand-in keyboards, gives each the registry entry Windows keeps for it,
// announces them with one device-change message, and turns each key message of the application into raw keyboard
// input from one of them. The Pause key switches which stand-in keyboard the following keys come from.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BeltaFen.RawInput
{
    public enum UsagePage : ushort
    {
        Generic = 0x01,
        Keyboard = 0x07
    }

    public enum UsageId : ushort
    {
        GenericKeyboard = 0x06
    }

    [Flags]
    public enum DeviceFlags
    {
        Remove = 0x00000001,
        DevNotify = 0x00002000
    }

    [Flags]
    public enum ScanCodeFlags : ushort
    {
        Break = 0x01,
        E0 = 0x02,
        E1 = 0x04
    }

    public enum DeviceType
    {
        Keyboard = 1
    }

    public class DeviceInfo
    {
        public string DeviceName { get; set; }
        public DeviceType DeviceType { get; set; }
        public IntPtr Handle { get; set; }
    }

    public class RawInputEventArgs : EventArgs
    {
    }

    public class KeyboardInputEventArgs : RawInputEventArgs
    {
        public Keys Key { get; set; }
        public int MakeCode { get; set; }
        public ScanCodeFlags ScanCodeFlags { get; set; }
        public IntPtr Device { get; set; }
        public bool IsHandled { get; set; }
    }

    public static class Device
    {
        private const int WM_INPUT_DEVICE_CHANGE = 0x00FE;
        private const int WM_INPUT = 0x00FF;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        private static readonly IntPtr PendingInputHandle = (IntPtr)0x7F00;

        private static readonly List<DeviceInfo> Keyboards = new List<DeviceInfo>
        {
            new DeviceInfo { DeviceName = @"\\?\HID#VID_0000&PID_0001#1&0&0001#{884b96c3-56ef-11d1-bc8c-00a0c91405dd}", DeviceType = DeviceType.Keyboard, Handle = (IntPtr)0x10001 },
            new DeviceInfo { DeviceName = @"\\?\HID#VID_0000&PID_0002#1&0&0002#{884b96c3-56ef-11d1-bc8c-00a0c91405dd}", DeviceType = DeviceType.Keyboard, Handle = (IntPtr)0x10002 }
        };

        private static int CurrentKeyboard;
        private static KeyboardInputEventArgs PendingInput;

        public static void RegisterDevice(UsagePage usagePage, UsageId usageId, DeviceFlags flags, IntPtr hwnd)
        {
            if ((flags & DeviceFlags.DevNotify) == 0)
            {
                return;
            }

            foreach (DeviceInfo keyboard in Keyboards)
            {
                string[] parts = keyboard.DeviceName.Substring(4).Split('#');
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey($@"System\CurrentControlSet\Enum\{parts[0]}\{parts[1]}\{parts[2]}"))
                {
                    key.SetValue("Class", "Keyboard");
                    key.SetValue("DeviceDesc", "@keyboard.inf,%hid.keyboarddevice%;HID Keyboard Device");
                    key.SetValue("Capabilities", 0xA0);
                    key.SetValue("Driver", @"{4d36e96b-e325-11ce-bfc1-08002be10318}\0000");
                    key.SetValue("HardwareID", new[] { $@"HID\{parts[1]}" });
                    key.SetValue("Mfg", "@keyboard.inf,%std-keyboards%;(Standard keyboards)");
                }
            }

            Application.AddMessageFilter(new KeyMessageFilter());
        }

        public static RawInputEventArgs HandleMessage(IntPtr lParam, IntPtr hwnd)
        {
            return lParam == PendingInputHandle ? PendingInput : null;
        }

        public static List<DeviceInfo> GetDevices()
        {
            return new List<DeviceInfo>(Keyboards);
        }

        /// <summary>
        /// Added before the application's own filters, so they see the messages it rewrites: the first message
        /// becomes the device-change message, each key message becomes WM_INPUT carrying the pending input.
        /// It is added once more after them, where it holds back a key message whose input was handled, as the
        /// application's filter does on Windows with the key message that follows a handled WM_INPUT, and turns
        /// any other back into its key message, so the focused control's dialog and command keys (Tab, Return) work.
        /// </summary>
        private class KeyMessageFilter : IMessageFilter
        {
            private bool DevicesAnnounced;
            private int KeyMessage;
            private IntPtr KeyLParam;

            public bool PreFilterMessage(ref Message m)
            {
                if (!DevicesAnnounced)
                {
                    DevicesAnnounced = true;
                    Application.AddMessageFilter(this);
                    m.Msg = WM_INPUT_DEVICE_CHANGE;
                    return false;
                }

                if (m.Msg == WM_INPUT && m.LParam == PendingInputHandle)
                {
                    m.Msg = KeyMessage;
                    m.LParam = KeyLParam;
                    return PendingInput.IsHandled;
                }

                bool isKeyUp = m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP;
                if (!isKeyUp && m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
                {
                    return false;
                }

                Keys key = (Keys)m.WParam.ToInt32();
                // Under Mono bits 16-23 of lParam hold the X keycode.
                int keycode = (int)((m.LParam.ToInt64() >> 16) & 0xFF);

                if (key == Keys.Pause)
                {
                    if (!isKeyUp)
                    {
                        CurrentKeyboard = (CurrentKeyboard + 1) % Keyboards.Count;
                    }

                    return true;
                }

                switch (key)
                {
                    case Keys.ShiftKey:
                        key = keycode == 62 ? Keys.RShiftKey : Keys.LShiftKey;
                        break;
                    case Keys.ControlKey:
                        key = keycode == 105 ? Keys.RControlKey : Keys.LControlKey;
                        break;
                    case Keys.Menu:
                        key = keycode == 64 ? Keys.LMenu : Keys.RMenu;
                        break;
                }

                ScanCodeFlags flags = isKeyUp ? ScanCodeFlags.Break : default;
                if (key == Keys.RControlKey || key == Keys.RMenu)
                {
                    flags |= ScanCodeFlags.E0;
                }

                PendingInput = new KeyboardInputEventArgs
                {
                    Key = key,
                    // X keycodes are the Linux key codes plus 8; for the main keys those equal the PC scan codes.
                    MakeCode = keycode - 8,
                    ScanCodeFlags = flags,
                    Device = Keyboards[CurrentKeyboard].Handle
                };

                KeyMessage = m.Msg;
                KeyLParam = m.LParam;
                m.Msg = WM_INPUT;
                m.LParam = PendingInputHandle;
                return false;
            }
        }
    }
}
