/*
 * Routes each raw key event from one keyboard device according to whether the device belongs to a
 * captioner and which mode the device is in. The constructor subscribes the handler to
 * KeyboardInput.InputDetected, and every decision is made in that handler. The handler reads and
 * changes key bindings, captioners, keyboards, speakers and notifications through the shared
 * ApplicationContext singleton. A keyboard with no captioner only raises a highlight event. For an
 * assigned keyboard, the handler checks the mode-cycle shortcut first, then the separation
 * shortcut, then dispatches by mode to the command, captioner-input and abbreviation events.
 */
using System;
using System.Linq;

using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;

using BeltaFen.RawInput;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BeltaFen.Desktop
{
    #region KeyboardProcessor

    internal class KeyboardProcessor
    {
        #region properties

        /// <summary>
        /// This instance is the source of the subscribed events and the target of every
        /// ClearDeviceBuffer call. If it is replaced after construction, the handler stays
        /// subscribed to the first instance while buffer clears go to the new one.
        /// </summary>
        internal KeyboardInput KeyboardInput;

        #endregion

        #region events

        /// <summary>
        /// Raised for every Admin-mode key event that is not the cycle or separation shortcut,
        /// including the sidebar shortcut after the view has already handled it.
        /// </summary>
        internal event EventHandler<CommandEventArgs> CommandDetected;
        /// <summary>
        /// The args carry the mode the input belongs to. Captioner marks ordinary typing.
        /// ScriptCaptioner marks the resume-script switch and all typing while in script mode.
        /// </summary>
        internal event EventHandler<KeyboardDeviceEventArgs> CaptionerInputDetected;
        internal event EventHandler<KeyboardDeviceEventArgs> KeyboardSeparationActivated;
        /// <summary>
        /// Raised on both key-down and key-up of Space, so listeners must tell them apart by
        /// IsKeyUp.
        /// </summary>
        internal event EventHandler<AbbreviationKeyPressedEventArgs> AbbreviationKeyPressed;
        /// <summary>
        /// Raised on both key-down and key-up of the CancelAbbreviation binding; IsKeyUp tells them
        /// apart.
        /// </summary>
        internal event EventHandler<AbbreviationKeyPressedEventArgs> CancelAbbreviationKeyPressed;

        #endregion

        /// <summary>
        /// The handler receives input from construction onward. Each new instance adds one more
        /// subscription to the given input source.
        /// </summary>
        internal KeyboardProcessor(KeyboardInput keyboardInput)
        {
            KeyboardInput = keyboardInput;

            KeyboardInput.InputDetected += KeyboardInput_InputDetected;
        }

        /// <summary>
        /// The shortcut checks run in a fixed order: mode cycle, then keyboard separation, then
        /// per-mode dispatch. A shortcut bound to both cycle and separation therefore always
        /// cycles. Bindings that reuse either shortcut are never reached in any mode except
        /// ScriptCaptioner.
        /// </summary>
        private void KeyboardInput_InputDetected(object sender, KeyboardDeviceEventArgs e)
        {
            // Determine whether device shortcut contains modifier keys
            var containsModifierKeys = e.KeyboardShortcut.RawModifierKeys.Any();

            // Keyboard is being highlight
            if (string.IsNullOrEmpty(e.KeyboardDevice.KeyboardCaptionerName))
            {
                // Trigger highlight keyboard event
                HighlightKeyboardEventArgs.TriggerHighlightKeyboardEvent(e, System.EventArgs.Empty);
            }
            else
            {
                // Handle keyboard input
                var keyBindingCollection = ApplicationContext.Instance.Model.KeyBindings;

                // Get keyboard input
                var cycleCaptioningShortcut = keyBindingCollection.FirstOrDefault(x => x.Name == KeyBindingType.CycleBetweenCaptioningAndAdminMode)?.KeyboardShortcut;

                // Both the cycle and the separation bindings must exist. If either is missing,
                // every key from an assigned keyboard throws here, before any dispatch, with a
                // localized message.
                if (cycleCaptioningShortcut == null)
                {
                    throw new Exception(LocalResource.ResourceManager.GetString("CycleCaptionigShortcutEx"));
                }

                var keyboardSeparationShortcut = keyBindingCollection.FirstOrDefault(x => x.Name == KeyBindingType.KeyboardSeparation)?.KeyboardShortcut;

                if (keyboardSeparationShortcut == null)
                {
                    throw new Exception(LocalResource.ResourceManager.GetString("KeyboardSeparationEx"));
                }

                var keyboardShortcut = e.KeyboardShortcut;

                // Cycle between captioning and admin mode
                if (cycleCaptioningShortcut.EqualsIgnoreLockKeys(keyboardShortcut) &&
                    e.KeyboardDevice.KeyboardModeType != KeyBindingModeType.ScriptCaptioner)
                {
                    // Set keyboard mode type
                    var type = e.KeyboardDevice.KeyboardModeType;
                    // Only Admin and Captioner swap: Admin becomes Captioner and Captioner becomes
                    // Admin. ScriptCaptioner is excluded by the condition above, so this shortcut
                    // cannot leave script mode.
                    e.KeyboardDevice.KeyboardModeType = type == KeyBindingModeType.Admin ? KeyBindingModeType.Captioner : KeyBindingModeType.Admin;

                    // Notify user
                    var notification = ApplicationContext.Instance.Model.Notifications;
                    // The Name is the current time down to milliseconds. The text is the time to
                    // the second, then the device name, the localized phrase and the new mode.
                    notification.Add(new NotificationDomainModel()
                    {
                        Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                        Notification = DateTime.Now.ToString("HH:mm:ss") + ": " + e.KeyboardDevice.Name + " " + LocalResource.ResourceManager.GetString("IsNowIn") + string.Format(" {0} ", e.KeyboardDevice.KeyboardModeType) + LocalResource.ResourceManager.GetString("Mode")
                    });

                    e.IsHandled = true;

                    // Empty input device key buffer
                    if (containsModifierKeys)
                    {
                        // The device buffer is cleared only when the shortcut included modifier
                        // keys; a plain key leaves it as is.
                        KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                    }
                }
                //Activate keyboard separation mode
                else if (keyboardSeparationShortcut.EqualsIgnoreLockKeys(keyboardShortcut) && !string.IsNullOrEmpty(e.KeyboardDevice.KeyboardCaptionerName))
                {
                    // Keep track of max captioners
                    var captioners = ApplicationContext.Instance.Model.Captioners.Items;
                    // When exactly nine captioners exist, the separation is refused with a notice
                    // and nothing is created or moved.
                    if (captioners.Count == 9)
                    {
                        // Notify user
                        var notification = ApplicationContext.Instance.Model.Notifications;
                        notification.Add(new NotificationDomainModel()
                        {
                            Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                            Notification = DateTime.Now.ToString("HH:mm:ss") + ": " + e.KeyboardDevice.Name + " " + LocalResource.ResourceManager.GetString("NoFreeCaptionerSlotsNot")
                        });

                        e.IsHandled = true;

                        // Empty input device key buffer
                        if (containsModifierKeys)
                        {
                            KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                        }
                    }
                    else
                    {
                        // Model and session each keep their own captioner list. The old captioner
                        // is looked up by the keyboard's captioner name in both, and every later
                        // change is applied to both lists.
                        var domainCaptioners = ApplicationContext.Instance.Session.Captioners.Items;

                        // Get captioner by the keyboard's captioner name
                        var mainDomainConnectedCaptioner = captioners.FirstOrDefault(x => x.Name == e.KeyboardDevice.KeyboardCaptionerName);
                        var sessionDomainConnectedCaptioner = domainCaptioners.FirstOrDefault(x => x.Name == e.KeyboardDevice.KeyboardCaptionerName);

                        // Get all connected keyboards
                        var connectedKeyboards = ApplicationContext.Instance.Model.Keyboards.Items;

                        // Refuse separation if it is the last keyboard connected to the captioner
                        if (connectedKeyboards.Where(x => !string.IsNullOrEmpty(x.KeyboardCaptionerName)).Count(x => x.KeyboardCaptionerName.Equals(mainDomainConnectedCaptioner.Name)) == 1)
                        {
                            // Notify user
                            var notification = ApplicationContext.Instance.Model.Notifications;
                            // Reached when this keyboard is the only one naming its captioner. For
                            // example, with keyboards A and B on one captioner, separating A
                            // proceeds; with A alone, only this notice is shown.
                            notification.Add(new NotificationDomainModel()
                            {
                                Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                                Notification = DateTime.Now.ToString("HH:mm:ss") + ": " + e.KeyboardDevice.Name + " " + LocalResource.ResourceManager.GetString("IsTheLastKeyboardConnectedToNot") + " " + e.KeyboardDevice.KeyboardCaptionerName + "."
                            });

                            e.IsHandled = true;

                            // Empty input device key buffer
                            if (containsModifierKeys)
                            {
                                KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                            }
                        }
                        else
                        {
                            // Reuses the lowest-Id captioner that has no keyboards. For example,
                            // with Id 1 and Id 3 holding keyboards and Id 2 empty, Id 2 is chosen.
                            var captioner = captioners.OrderBy(x => x.Id).FirstOrDefault(x => !x.KeyboardCollection.Any());

                            if (captioner == null)
                            {
                                // A new captioner takes the highest Id plus one, the matching
                                // name, and the highest active area plus one, capped at 9. For
                                // example, with Ids 1 to 3 and areas 1 to 3, the result is Id 4,
                                // "Captioner 4", area 4. If an area 9 already exists, the new one
                                // also gets 9.
                                var lastCaptioner = captioners.OrderBy(x => x.Id).LastOrDefault();

                                captioner = new CaptionerDomainModel
                                {
                                    Id = lastCaptioner.Id + 1,
                                    Name = $"Captioner {lastCaptioner.Id + 1}",
                                    ActiveAreaId = Math.Min(captioners.Max(x => x.ActiveAreaId) + 1, 9),
                                    IsDefault = false,
                                    OnlineStatus = OnlineStatusType.Online,
                                    KeyboardCollection = new List<KeyboardDevice>()
                                };

                                // Set captioner
                                e.KeyboardDevice.KeyboardModeType = KeyBindingModeType.Captioner;
                                // The device is renamed to the new captioner before it is added,
                                // so later keyboard counts place it under the new captioner.
                                e.KeyboardDevice.KeyboardCaptionerName = captioner.Name;
                                captioner.KeyboardCollection.Add(e.KeyboardDevice);

                                // Create new captioner
                                captioners.Add(captioner);
                                // In this branch the same captioner object goes into both the
                                // model list and the session list.
                                ApplicationContext.Instance.Session.Captioners.Add(captioner);
                            }
                            else
                            {
                                // Set captioner
                                e.KeyboardDevice.KeyboardModeType = KeyBindingModeType.Captioner;
                                // In the reuse branch the model captioner is marked online and
                                // gets the device. The session copy with the same Id is then
                                // updated separately.
                                e.KeyboardDevice.KeyboardCaptionerName = captioner.Name;
                                captioner.OnlineStatus = OnlineStatusType.Online;
                                captioner.KeyboardCollection.Add(e.KeyboardDevice);

                                // Get captioner
                                var sessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.LastOrDefault(x => x.Id == captioner.Id);
                                // This requires a session captioner with the same Id; the last
                                // match is used.
                                sessionCaptioner.OnlineStatus = OnlineStatusType.Online;
                                sessionCaptioner.KeyboardCollection.Add(e.KeyboardDevice);
                            }

                            // Connect captioner to the speakers the previous captioner is connected to
                            foreach (var s in ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal.HasValue).ToList())
                            {
                                // Each speaker with an ordinal that already lists the old session
                                // captioner gains the new captioner once. The new captioner's
                                // ActiveSpeakerId becomes that speaker's ordinal, so when several
                                // speakers match, the last one in the snapshot wins.
                                if (s.Captioners != null && s.Captioners.Items.Any(x => x.Id == sessionDomainConnectedCaptioner.Id))
                                    if (!s.Captioners.Items.Any(x => x.Id == captioner.Id))
                                    {
                                        s.Captioners.Add(captioner);
                                        captioner.ActiveSpeakerId = s.Ordinal.Value;
                                    }
                            }

                            // Removed connected keyboard from main domain captioner
                            mainDomainConnectedCaptioner.KeyboardCollection.Remove(e.KeyboardDevice);
                            // The device is detached from the old captioner in both stores only
                            // after it has joined the new one.
                            sessionDomainConnectedCaptioner.KeyboardCollection.Remove(e.KeyboardDevice);

                            // Save app context changes
                            ApplicationContext.Instance.Model.Save();
                            // Both stores are saved once, after all captioner, keyboard and
                            // speaker changes.
                            ApplicationContext.Instance.Session.Save();

                            // Notify user
                            var notification = ApplicationContext.Instance.Model.Notifications;
                            notification.Add(new NotificationDomainModel()
                            {
                                Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                                Notification = DateTime.Now.ToString("HH:mm:ss") + ": " + e.KeyboardDevice.Name + " " + LocalResource.ResourceManager.GetString("IsNowConnectedToNot") + " " + e.KeyboardDevice.KeyboardCaptionerName + " " + LocalResource.ResourceManager.GetString("captioner")
                            });

                            // Trigger events detected
                            CaptionerChangeDetectedEventArgs.TriggerScreenStatusChangeDetectedEvent(captioner, System.EventArgs.Empty);
                            // Both events fire with the target captioner as sender, the screen
                            // status change first, even when an existing captioner was reused.
                            CaptionerChangeDetectedEventArgs.TriggerCreatedEvent(captioner, System.EventArgs.Empty);

                            e.IsHandled = true;

                            // Empty input device key buffer
                            if (containsModifierKeys)
                            {
                                KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                            }
                        }
                    }
                }
                else
                {
                    // Any mode other than Admin, Captioner or ScriptCaptioner throws.
                    switch (e.KeyboardDevice.KeyboardModeType)
                    {
                        case KeyBindingModeType.Admin:

                            // Get keyboard input
                            var toggleSidebarShortcut = keyBindingCollection.FirstOrDefault(x =>
                                x.Name == KeyBindingType.ShowOrHideSidebar)?.KeyboardShortcut;

                            // The sidebar shortcut goes straight to the view. CommandDetected is
                            // still raised for the same key below.
                            if (toggleSidebarShortcut != null && toggleSidebarShortcut.EqualsIgnoreLockKeys(keyboardShortcut))
                            {
                                // Show or hide sidebar
                                ApplicationContext.Instance.MainController.View.KeyboardProcessor_CommandDetected(keyboardShortcut);
                            }

                            // Every Admin key event reaches command listeners; none of this branch
                            // sets IsHandled.
                            CommandDetected?.Invoke(this, new CommandEventArgs
                            {
                                KeyboardShortcut = keyboardShortcut
                            });

                            // Empty input device key buffer
                            if (containsModifierKeys)
                            {
                                KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                            }

                            break;
                        case KeyBindingModeType.Captioner:

                            // Modifier-only events, with no key code, are not dispatched or marked
                            // handled; only the buffer is cleared.
                            if (keyboardShortcut.KeyCode == null || keyboardShortcut.KeyCode == Keys.None)
                            {
                                // Empty input device key buffer
                                if (containsModifierKeys)
                                {
                                    KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                }
                                break;
                            }

                            // Get resume script shortcut
                            var resumeScriptShortcut = keyBindingCollection.FirstOrDefault(x => x.Name == KeyBindingType.ResumeScript);

                            // Check if keyboard shortcut equals resume script shortcut
                            // A binding saved without modifiers holds no modifier list.
                            if (resumeScriptShortcut != null && resumeScriptShortcut.KeyboardShortcut.Equals(e.KeyboardShortcut))
                            {
                                //Check if there is a last played script
                                var lastPlayedScriptShortcode = ApplicationContext.Instance.Model.Scripts.ActiveScriptShortcode;

                                //If no active script, consume the key press
                                if (ApplicationContext.Instance.Model.Scripts.Items.FirstOrDefault(x => x.Shortcode == lastPlayedScriptShortcode) == null)
                                {
                                    // With no playable script, key-down and key-up are both
                                    // swallowed, and the mode stays as it is.
                                    e.IsHandled = true;
                                    // Empty input device key buffer
                                    if (containsModifierKeys)
                                    {
                                        KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                    }

                                    break;
                                }

                                //Change mode
                                e.KeyboardDevice.KeyboardModeType = KeyBindingModeType.ScriptCaptioner;
                                // The mode is switched to ScriptCaptioner before listeners run,
                                // and the event carries that mode. Unlike the other bindings,
                                // resume-script is compared with Equals, not EqualsIgnoreLockKeys.
                                CaptionerInputDetected?.Invoke(this, new KeyboardDeviceEventArgs
                                {
                                    KeyboardDevice = e.KeyboardDevice,
                                    KeyboardShortcut = keyboardShortcut,
                                    KeyChar = e.KeyChar,
                                    KeyboardModeType = KeyBindingModeType.ScriptCaptioner
                                });

                                e.IsHandled = true;
                                // Empty input device key buffer
                                if (containsModifierKeys)
                                {
                                    KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                }
                            }
                            else
                            {
                                // Only Space without modifiers counts here. Key-down is consumed
                                // and stops. Key-up goes on to the cancel check and is then passed
                                // on as ordinary captioner input.
                                if (e.KeyboardShortcut.KeyCode.Equals(Keys.Space) && !e.KeyboardShortcut.RawModifierKeys.Any())
                                {
                                    AbbreviationKeyPressed?.Invoke(this, new AbbreviationKeyPressedEventArgs
                                    {
                                        KeyboardCode = e.KeyboardDevice.Code,
                                        IsKeyUp = e.IsKeyUp,
                                        KeyboardShortcut = e.KeyboardShortcut
                                    });

                                    if (!e.IsKeyUp)
                                    {
                                        e.IsHandled = true;
                                        // Empty input device key buffer
                                        if (containsModifierKeys)
                                        {
                                            KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                        }

                                        break;
                                    }
                                }

                                var cancelAbbreviationShortcut = keyBindingCollection.FirstOrDefault(x =>
                                    x.Name == KeyBindingType.CancelAbbreviation)?.KeyboardShortcut;

                                // Key-down of the cancel binding is consumed and stops. Key-up
                                // falls through and is also delivered as captioner input.
                                if (cancelAbbreviationShortcut != null && cancelAbbreviationShortcut.EqualsIgnoreLockKeys(keyboardShortcut))
                                {
                                    CancelAbbreviationKeyPressed?.Invoke(this, new AbbreviationKeyPressedEventArgs
                                    {
                                        KeyboardCode = e.KeyboardDevice.Code,
                                        IsKeyUp = e.IsKeyUp,
                                        KeyboardShortcut = e.KeyboardShortcut
                                    });

                                    if (!e.IsKeyUp)
                                    {
                                        e.IsHandled = true;
                                        // Empty input device key buffer
                                        if (containsModifierKeys)
                                        {
                                            KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                        }

                                        break;
                                    }
                                }

                                // Any other key is ordinary captioner typing and is marked
                                // handled.
                                CaptionerInputDetected?.Invoke(this, new KeyboardDeviceEventArgs
                                {
                                    KeyboardDevice = e.KeyboardDevice,
                                    KeyboardShortcut = keyboardShortcut,
                                    KeyChar = e.KeyChar,
                                    KeyboardModeType = KeyBindingModeType.Captioner
                                });

                                e.IsHandled = true;
                                // Empty input device key buffer
                                if (containsModifierKeys)
                                {
                                    KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                }
                            }
                            break;
                        case KeyBindingModeType.ScriptCaptioner:

                            // As in Captioner mode, modifier-only events are not dispatched or
                            // marked handled.
                            if (keyboardShortcut.KeyCode == null || keyboardShortcut.KeyCode == Keys.None)
                            {
                                // Empty input device key buffer
                                if (containsModifierKeys)
                                {
                                    KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                }
                            }
                            else
                            {
                                // Here Space counts even with modifiers. Key-down always clears
                                // the buffer and stops without setting IsHandled.
                                if (e.KeyboardShortcut.KeyCode.Equals(Keys.Space))
                                {
                                    AbbreviationKeyPressed?.Invoke(this, new AbbreviationKeyPressedEventArgs
                                    {
                                        KeyboardCode = e.KeyboardDevice.Code,
                                        IsKeyUp = e.IsKeyUp,
                                        KeyboardShortcut = e.KeyboardShortcut
                                    });

                                    if (!e.IsKeyUp)
                                    {
                                        KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                                        break;
                                    }
                                }

                                // Every other key, and the Space key-up, is delivered as script
                                // input. This handler never moves a device out of ScriptCaptioner.
                                CaptionerInputDetected?.Invoke(this, new KeyboardDeviceEventArgs
                                {
                                    KeyboardDevice = e.KeyboardDevice,
                                    KeyboardShortcut = keyboardShortcut,
                                    KeyChar = e.KeyChar,
                                    KeyboardModeType = KeyBindingModeType.ScriptCaptioner
                                });

                                // In script mode the buffer is cleared after every delivered key,
                                // whether or not modifiers were held.
                                e.IsHandled = true;

                                //Empty input device key buffer
                                KeyboardInput.ClearDeviceBuffer(e.KeyboardDevice.Handle);
                            }
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }
    }

    #endregion
}
