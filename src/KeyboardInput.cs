namespace BeltaFen.Desktop;

using System;
using EventArgs;
using Enums;
using Extensions;
using BeltaFen.RawInput;
using BeltaFen.Desktop.Models;
using Native;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Registers for raw keyboard input on one window, keeps a per-device list of held modifier keys,
/// and turns each key event into KeyboardDeviceEventArgs raised through InputDetected.
/// </summary>
internal class KeyboardInput
{
	private static readonly Keys[] ToggleKeys = [Keys.Capital, Keys.CapsLock];

	/// <summary>
	/// While any of these is held, the translated character keeps its case; otherwise it is
	/// lowercased on key down.
	/// </summary>
	private static readonly Keys[] CapitalModifiers =
		[Keys.Capital, Keys.LShiftKey, Keys.RShiftKey];

	/// <summary>
	/// Keys that are buffered while held instead of being reported, and whose held set becomes a
	/// shortcut's RawModifierKeys. Caps Lock counts as one.
	/// </summary>
	private static readonly Keys[] CommandModifiers =
		[
			Keys.LShiftKey, Keys.RShiftKey, Keys.LMenu, Keys.RMenu, Keys.LControlKey, Keys.RControlKey, Keys.LWin,
			Keys.RWin, Keys.Capital
		];

	/// <summary>
	/// Keyboard filter, filters, wm_input messages and raises the HandleInput event.
	/// </summary>
	private readonly RawInputMessageFilter MessageFilter;

	internal nint Handle;

	/// <summary>
	/// Thread safe collection of keys currently down on the keyboard, split up by device.
	/// </summary>
	private readonly ConcurrentDictionary<nint, List<Keys>> DeviceKeyBufferByDevceHandle;

	private ConcurrentDictionary<nint, KeyboardDevice> DevicesByDeviceHandle;

	/// <summary>
	/// Per device Code: true once a key went down while another non-toggle key was held, so
	/// releasing the last modifier is then not reported as a modifier-only shortcut.
	/// </summary>
	internal readonly Dictionary<string, bool> _isKeyCombinationForKeyboard = new();

	/// <summary>
	/// Raised when a keyboard device is attached, removed or chaged.
	/// </summary>
	internal event EventHandler<InputDevicesEventArgs> DevicesChanged;

	/// <summary>
	/// Raised when input is received from a keyboard.
	/// </summary>
	internal event EventHandler<KeyboardDeviceEventArgs> InputDetected;

	/// <summary>
	/// DevNotify makes attach and removal messages arrive; the filter sees messages for every
	/// window of this application.
	/// </summary>
	internal KeyboardInput(nint handle)
	{
		DeviceKeyBufferByDevceHandle = new ConcurrentDictionary<IntPtr, List<Keys>>();

		Handle = handle;

		Device.RegisterDevice(UsagePage.Generic,
			UsageId.GenericKeyboard,
			DeviceFlags.DevNotify,
			handle);

		MessageFilter = new RawInputMessageFilter();
		MessageFilter.DevicesChanged += Filter_DevicesChanged;
		MessageFilter.InputDetected += Device_KeyboardInput;

		Application.AddMessageFilter(MessageFilter);
	}

	~KeyboardInput()
	{
		Device.RegisterDevice(UsagePage.Generic, UsageId.GenericKeyboard, DeviceFlags.Remove, Handle);
		MessageFilter.DevicesChanged -= Filter_DevicesChanged;
	}

	/// <summary>
	/// Drops the device's held-key list, so its next input starts with nothing held.
	/// </summary>
	internal void ClearDeviceBuffer(IntPtr deviceHandle)
	{
		DeviceKeyBufferByDevceHandle.TryRemove(deviceHandle, out _);
	}

	private void Filter_InputMessageReceived(object sender, WindowMessageEventArgs e)
	{
		IntPtr deviceHandle = e.Message.LParam;
		if (!DevicesByDeviceHandle.TryGetValue(deviceHandle, out KeyboardDevice eventDevice))
		{ 
			return;
		}

		// Suppress input if this is a captioner with KeyBindingMode Captioner
		if (eventDevice.KeyboardModeType == KeyBindingModeType.Captioner)
		{ 
			e.Cancel = true; 
		}
	}

	/// <summary>
	/// The map is replaced as a whole, so devices missing from e.Data stop producing events:
	/// OnInputDetected ignores unknown handles.
	/// </summary>
	private void Filter_DevicesChanged(object sender, InputDevicesEventArgs e)
	{
		DevicesByDeviceHandle = new ConcurrentDictionary<IntPtr, KeyboardDevice>();
		foreach (KeyboardDevice keyboard in e.Data)
		{ 
			DevicesByDeviceHandle.TryAdd(keyboard.Handle, keyboard);
		}

		DevicesChanged?.Invoke(this, e);
	}

	private void Device_KeyboardInput(object sender, KeyboardInputEventArgs args)
	{
		Keys virtualKey = args.Key;
		int scanCode = args.MakeCode;
		ScanCodeFlags scanCodeFlags = args.ScanCodeFlags;

		// Windows 8's Language Switch, which is a combination of the lowercase flag (if not pressed)
		// and capital flag (if toggled) is raised for some reason (perhaps as a result of the message injection),
		// therefore it is suppressed             
		if (virtualKey == (Keys.F16 | Keys.F17))
		{ 
			args.IsHandled = true;
			return;
		}

		// When both SHIFTs are pressed, the virtual key is always VK_SHIFT. 
		// We can work around this limitation by using the scancode: vitual key = MapVirtualKey(scancode, MAPVK_VSC_TO_VK_EX)
		// https://www.gamedev.net/forums/topic/596799-how-to-determine-the-key-that-was-pressed-with-modifiers/
		if (virtualKey == Keys.ShiftKey)
		{ 
			// Maps VK_SHIFT to LShiftKey or RShiftKey from the scan code, so both shifts are
			// buffered separately and match CommandModifiers.
			virtualKey = User32.MapVirtualKey_ScancodeToVirtualKey(scanCode);
		}

		// NumLock is a special case, we need to set the scancode explicitly, ( | 0x0100) to indicate that it is extended
		else if (virtualKey == Keys.NumLock)
		{ 
			scanCode = User32.MapVirtualKey_VirtualKeyToScancode(virtualKey) | 0x0100;
		}

		// Read scancode based on the scancode input (from keyboard wm_input)
		bool isE0 = (scanCodeFlags & ScanCodeFlags.E0) != 0;
		bool isE1 = (scanCodeFlags & ScanCodeFlags.E1) != 0;

		// E1 relates to the Pause/Break combo, which is completely different, so
		// we explicitly set the scancode equal to how the Pause Break key is reported
		// Pause Break is the only combo which uses the E1 prefix
		if (isE1)
		{ 
			scanCode = virtualKey == Keys.Pause ? 0x45 : User32.MapVirtualKey_VirtualKeyToScancode(virtualKey);
		}

		// CommandModifiers lists only left and right variants; without this mapping Ctrl and Alt
		// would be sent as ordinary keys instead of being buffered.
		switch (virtualKey)
		{
			// Control keys need special handling
			case Keys.ControlKey:
				// ControlKey is reported with E0 where it is R, otherwise it is L
				// convert L and R into LControlKey and RControlKey equivalents   
				virtualKey = isE0 ? Keys.RControlKey : Keys.LControlKey;
				break;

			// ALT keys also need special handling
			case Keys.Menu:
				// Menu is reported with E0 where it is R, otherwise it is L
				// convert L and R into LMenu and RMenu equivalents
				virtualKey = isE0 ? Keys.RMenu : Keys.LMenu;
				break;
		}

		bool isKeyUp = (scanCodeFlags & ScanCodeFlags.Break) != 0;
		args.IsHandled = OnInputDetected(args.Device, virtualKey, isKeyUp);
	}

	private bool OnInputDetected(IntPtr deviceHandle, Keys virtualKey, bool isKeyUp)
	{
		// The lock on the device's own list serializes events from one keyboard while others
		// proceed. InputDetected handlers run while the lock is held.
		List<Keys> deviceBuffer = DeviceKeyBufferByDevceHandle.GetOrAdd(deviceHandle, _ => new List<Keys>());
		lock (deviceBuffer)
		{
			if (!DevicesByDeviceHandle.TryGetValue(deviceHandle, out KeyboardDevice eventDevice))
			{ return false;}
			
			KeyboardDeviceEventArgs processedEventArgs = ProcessInput(deviceBuffer, eventDevice, virtualKey, isKeyUp);
			if (processedEventArgs != null)
			{
				InputDetected?.Invoke(this, processedEventArgs);
				// Subscribers decide through IsHandled whether the message is consumed.
				return processedEventArgs.IsHandled;
			}

			return false;
		}
	}

	private KeyboardDeviceEventArgs ProcessInput(List<Keys> deviceBuffer, KeyboardDevice device, Keys virtualKey, bool isKeyUp)
	{
		// Caps lock is a toggle but it's being received as a normal key
		// This behaviour is weird, but on a Lenovo X1 Carbon it wouldn't behave as expected
		// This is a workaround.
		if (!Control.IsKeyLocked(Keys.Capital))
		{
			// Uses the system Caps Lock state, so a buffered Capital never outlives the lock being
			// switched off.
			deviceBuffer.RemoveAll(x => x == Keys.Capital);
		}

		bool isToggleKey = ToggleKeys.Contains(virtualKey);

		// Don't process toggle keys till keyup as they're received twice
		if (isToggleKey)
		{
			// Toggle keys only change the buffer on release and never raise an event.
			if (isKeyUp)
			{
				deviceBuffer.ToggleElement(virtualKey);
			}

			return null;
		}

		// Uses the modifiers held before this event, so a modifier's own key down is not yet part
		// of the translation.
		char keyChar = User32.GetCharFromKeys(virtualKey, deviceBuffer.Where(x => CommandModifiers.Contains(x)));

		KeyboardDeviceEventArgs eventArgs = new KeyboardDeviceEventArgs
		{
			KeyboardDevice = device,
			KeyChar = keyChar
		};

		return isKeyUp 
			? ProcessInputKeyUp(deviceBuffer, virtualKey, eventArgs) 
			: ProcessInputKeyDown(deviceBuffer, virtualKey, eventArgs);
	}

	private KeyboardDeviceEventArgs ProcessInputKeyUp(List<Keys> deviceBuffer, Keys virtualKey, KeyboardDeviceEventArgs eventArgs)
	{
		eventArgs.IsKeyUp = true;

		deviceBuffer.RemoveAll(x => x == virtualKey);

		// True when only toggle keys, or nothing, remain held after this release.
		bool isKeyCombination = !deviceBuffer.Any() || deviceBuffer.All(i => ToggleKeys.Contains(i));

		_isKeyCombinationForKeyboard.TryGetValue(eventArgs.KeyboardDevice.Code, out bool keyCombinationReleased);
		// A modifier tapped alone is reported as KeyCode None with that modifier, e.g. LShift down
		// then up gives RawModifierKeys [LShiftKey]. After LShift, A, the flag is set and the
		// LShift release is not reported.
		if (CommandModifiers.Contains(virtualKey) && isKeyCombination && !keyCombinationReleased)
		{
			return new KeyboardDeviceEventArgs
			{
				KeyboardDevice = eventArgs.KeyboardDevice,
				KeyboardShortcut = new KeyboardShortcut
				{
					KeyCode = Keys.None,
					RawModifierKeys = new List<Keys> { virtualKey }
				}
			};
		}

		// Clears the flag once only toggle keys remain, so the next lone modifier tap is reported
		// again.
		if (deviceBuffer.All(i=> ToggleKeys.Contains(i)))
		{
			_isKeyCombinationForKeyboard.CreateNewOrUpdateExisting(eventArgs.KeyboardDevice.Code, false);
		}

		// Space has to have a special keyup behaviour, as it will trigger a press event
		// if other keys are unpressed out of order, i.e. SHIFT down, SPACE down, SHIFT up
		if (virtualKey.Equals(Keys.Space) && isKeyCombination)
		{
			// isKeyCombination leaves only toggle keys held, so RawModifierKeys here is empty or
			// holds Capital.
			eventArgs.KeyboardShortcut = new KeyboardShortcut
			{
				KeyCode = virtualKey,
				RawModifierKeys = deviceBuffer.Where(x => CommandModifiers.Contains(x)).ToList()
			};

			return eventArgs;
		}

		return null;
	}

	private KeyboardDeviceEventArgs ProcessInputKeyDown(List<Keys> deviceBuffer, Keys virtualKey, KeyboardDeviceEventArgs eventArgs)
	{
		eventArgs.IsKeyUp = false;

		// Marks a combination when a non-toggle key was already held at this key down.
		if (deviceBuffer.Any(i => !ToggleKeys.Contains(i)))
		{
			_isKeyCombinationForKeyboard.CreateNewOrUpdateExisting(eventArgs.KeyboardDevice.Code, true);
		}

		// Modifiers are only buffered, they are applied together with the coming key
		if (CommandModifiers.Contains(virtualKey))
		{
			// Held keys repeat their key down, so duplicates are skipped to keep one entry per
			// modifier.
			deviceBuffer.AddWithNoDuplicates(virtualKey);
			return null;
		}

		eventArgs.KeyboardShortcut = new KeyboardShortcut
		{
			KeyCode = virtualKey,
			RawModifierKeys = deviceBuffer.Where(x => CommandModifiers.Contains(x)).ToList()
		};
			
		// No one want's a capitalised command, if this is just a capitalised character then
		// lowercase it, or rely on character translation
		if (!deviceBuffer.Any(x => CapitalModifiers.Contains(x)))
		{ 
			eventArgs.KeyChar = char.ToLower(eventArgs.KeyChar);
		}

		return eventArgs;
	}
}
