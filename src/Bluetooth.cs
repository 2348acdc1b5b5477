/*
 * Shares a captioning session with nearby mobile apps over Bluetooth LE. A watcher scans for
 * advertisements that carry the service UUID. For each sighting it reads a JSON status from the
 * read characteristic and keeps one message queue per app UUID. Depending on the app's login
 * state, it then writes this desktop's identity, a PIN verdict, or the pending queue to the write
 * characteristic. Session events (speaker list, show-speaker-name flag, lines via QueueMessages)
 * add messages to every known queue, and a 3-second timer adds a ping to each empty queue.
 * SendMessagesAsync drains queues for logged-in apps whose PIN matches the static SessionPin.
 */
using FluentValidation;
using FluentValidation.TestHelper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;
using BeltaFen.Desktop.Models.Bluetooth;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Text;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.EventArgs;
using System.Collections.Specialized;
using System.Drawing;
using BeltaFen.Desktop.Enums;
using System.Diagnostics;
using System.Configuration;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Message = BeltaFen.Desktop.Models.Bluetooth.Message;
using Timer = System.Windows.Forms.Timer;

namespace BeltaFen.Desktop
{
    /// <summary>
    /// All members are static, so the static constructor runs on first use of any member (Start,
    /// QueueMessages, SendMessagesAsync). That first use sets up the watcher, the session event
    /// subscriptions and the ping timer.
    /// </summary>
    class Bluetooth
    {
        /// <summary>
        /// Error codes are reported in Result.Error by their names via ToString. Numbering starts
        /// at 1, so no code equals the enum default of 0.
        /// </summary>
        private enum BluetoothErrors
        {
            GetGattServicesForUuiAsyncFailed = 1,
            NoServiceReturned,
            GetCharacteristicsForUuidAsyncFailed,
            NoCharacteristicReturned,
            WriteValueWithResultAsyncFailed,
            DeviceNotFound,
            DeviceDisconnected,
            ReadCharacteristicsNotFound
        }

        /// <summary>
        /// Outcome of a write or send: Success false with an error name, or Success true with an
        /// empty Error. WriteAsync and SendQueueAsync can also return null after catching an
        /// exception, so callers test for null before reading Success.
        /// </summary>
        private class Result
        {
            internal bool Success;
            internal string Error;
        }

        /// <summary>
        /// A WinForms timer raises Tick through the message loop of the thread that created it, so
        /// pings are only added if the static constructor ran on a thread that pumps messages.
        /// </summary>
        private static Timer _timerConcurentQueMessages;
        private static BluetoothLEAdvertisementWatcher Watcher;
        private static bool MultipleDesktopSupported = false;
        private static List<Message> Messages;
        /// <summary>
        /// Holds this desktop's persisted UUID and machine name. It is written to apps that have
        /// not selected a desktop, and it is compared with an app's SelectedDesktopUuid to ignore
        /// apps paired with another desktop.
        /// </summary>
        private static readonly DesktopChangedMessage DesktopChangedMessage;
        /// <summary>
        /// Queues are keyed by the MobileAppUuid an app reports, not by Bluetooth address. The
        /// shown code only adds or updates entries and never removes them.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, DeviceMessageQueue> DeviceMessageQueues;
        /// <summary>
        /// Mirrors the model's PIN. Model_SessionPinChanged replaces it, and HasValidSessionPin
        /// copies it into a local before comparing.
        /// </summary>
        private static string SessionPin = null;

        private const string SERVICE_UUID = "4166549f-16a0-4a62-8186-56bc280fa20d";
        /// <summary>
        /// Outgoing messages and login replies are written to this characteristic, while the app's
        /// status is read from the one below.
        /// </summary>
        private const string CHARACTERISTIC_WRITE_UUID = "00002A3D-0000-1000-8000-00805F9B34FB";
        private const string CHARACTERISTIC_READ_UUID = "00002A3E-0000-1000-8000-00805F9B34FB";

        /// <summary>
        /// The queue dictionary is created first because QueueMessages iterates it. The service
        /// UUID filter means Received only fires for apps advertising that service.
        /// </summary>
        static Bluetooth()
        {
            DeviceMessageQueues = new ConcurrentDictionary<Guid, DeviceMessageQueue>();
            Watcher = new BluetoothLEAdvertisementWatcher();
            // Active scanning also requests scan responses, so a service UUID carried only in a
            // scan response can still pass the filter.
            Watcher.ScanningMode = BluetoothLEScanningMode.Active;

            Watcher.AdvertisementFilter.Advertisement.ServiceUuids.Add(Guid.Parse(SERVICE_UUID));
            // An advertiser not heard for 20 000 ms (20 s) is treated as out of range by the
            // signal strength filter.
            Watcher.SignalStrengthFilter.OutOfRangeTimeout = TimeSpan.FromMilliseconds(20000);
            Watcher.Received += Watcher_Received;
            Watcher.Stopped += Watcher_Stopped;
            DesktopChangedMessage = GetDesktopInfo();
            Messages = GetLines();

            if (Messages.Any())
            {
                QueueMessages(Messages);
            }

            // From here on, each speaker edit, speaker switch or show-name toggle becomes a
            // message appended to every existing device queue.
            ApplicationContext.Instance.Session.Speakers.CollectionChanged += Speakers_CollectionChanged;
            ApplicationContext.Instance.Session.ShowSpeakerNameChanged += Session_ShowSpeakerNameChanged;
            ApplicationContext.Instance.Session.SpeakerChanged += Session_SpeakerChanged;
            ApplicationContext.Instance.Model.SessionPinChanged += Model_SessionPinChanged;
            // The initial PIN is read after subscribing, so a change raised from now on is not
            // missed.
            SessionPin = ApplicationContext.Instance.Model.SessionPin;

            InitTimer();
        }

        private static void InitTimer()
        {
            _timerConcurentQueMessages = new Timer();
            _timerConcurentQueMessages.Tick += TimerCheckConcurentQueMessages_Tick;
            _timerConcurentQueMessages.Interval = 3000; // ms
            _timerConcurentQueMessages.Start();
        }

        private static void Model_SessionPinChanged(object sender, NewSessionPinGeneratedEventArgs e)
        {
            SessionPin = e.Data;
        }

        /// <summary>
        /// A speaker switch resends the whole speaker list (GetSpeakers), not just the speaker that
        /// changed.
        /// </summary>
        private static void Session_SpeakerChanged(object sender, SpeakerChangedEventArgs e)
        {
            QueueMessages(GetSpeakers());
        }

        private static void Session_ShowSpeakerNameChanged(object sender, CheckboxCheckedChangedEventArgs e)
        {
            QueueMessages(GetShowSpeakerName());
        }

        private static void Speakers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            QueueMessages(GetSpeakers());
        }

        /// <summary>
        /// Blocks on .Result until the default adapter is known. A null adapter means no usable
        /// radio: a message box is shown, the watcher is not started, and false is returned. On
        /// success a notification is added whose Name is a yyyyMMddHHmmssfff timestamp, a 17-digit
        /// key down to milliseconds.
        /// </summary>
        internal static bool Start()
        {
            var adapter = BluetoothAdapter.GetDefaultAsync().AsTask().Result;

            if (adapter == null)
            {
                MessageBox.Show("Please make sure your bluetooth hardware is active.", "Bluetooth device not found", MessageBoxButtons.OK);
                return false;
            }

            Watcher.Start();
            ApplicationContext.Instance.Model.Notifications.Add(new NotificationDomainModel
            {
                Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Notification = $"{DateTime.Now.ToString("HH:mm:ss")}: {LocalResource.BluetoothBroadcastingStartedNot}"
            });
            return true;
        }

        /// <summary>
        /// Only scanning stops. Device queues and the ping timer are left as they are, so messages
        /// queued meanwhile are still pending after a later Start.
        /// </summary>
        internal static void Stop()
        {
            Watcher.Stop();
            ApplicationContext.Instance.Model.Notifications.Add(new NotificationDomainModel
            {
                Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Notification = $"{DateTime.Now.ToString("HH:mm:ss")}: {LocalResource.BluetoothBroadcastingAbortedNot}"
            });
        }

        /// <summary>
        /// Adds the given messages to every device queue. Line texts longer than 200 characters are
        /// cut in place to 200 plus "...". Because all queues share the same message objects, a
        /// 250-character text becomes 203 characters for the first device; for the next device it
        /// is still over 200 and is cut again to the same 203 characters.
        /// </summary>
        internal static void QueueMessages(List<Message> messages)
        {
            foreach (KeyValuePair<Guid, DeviceMessageQueue> deviceMessageQueue in DeviceMessageQueues)
            {
                foreach (Message message in messages)
                {
                    if (message is LineChangedMessage line)
                    {
                        // A null text passes untouched, because null?.Length > 200 evaluates to
                        // false.
                        if (line.Line.Text?.Length > 200)
                        {
                            line.Line.Text = $"{line.Line.Text.Substring(0, 200)}...";
                        }

                        Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Queued to {deviceMessageQueue.Value.DeviceAddress}: QUEUED LINEID:{line.Line.LineId} QUEUED TEXT:{line.Line.Text}");
                    }
                }

                // When a queue already holds two messages for one line id, the pending queue and
                // the new messages are merged and compacted through Enqueue. Otherwise the new
                // messages are appended as they are. Lines are queued from pool threads and the
                // rest from the UI thread, so one merge or append runs at a time for a device.
                lock (deviceMessageQueue.Value)
                {
                    if (deviceMessageQueue.Value.Messages.Any() && HasDuplicates(deviceMessageQueue.Value.Messages.ToList()))
                    {
                        List<Message> store = deviceMessageQueue.Value.Messages.ToList();
                        store.AddRange(messages);

                        // The old queue object is emptied, so a drain already holding it finds
                        // nothing left and does not also send the messages copied into store.
                        EmptyQueue(deviceMessageQueue.Value.Messages);

                        deviceMessageQueue.Value.Messages = Enqueue(store);
                    }
                    else
                    {
                        foreach (Message message in messages)
                        {
                            deviceMessageQueue.Value.Messages.Enqueue(message);
                        }
                    }
                }
            }
        }

        internal static List<Message> GetLines()
        {
            var messages = new List<Message>();
            var replaySessionMessages = ApplicationContext.Instance.Session.SessionLocal.Items
                    .GroupBy(item => new { item.CaptionerId, item.LineId })
                    .SelectMany(speaker_group => speaker_group
                        .OrderByDescending(x => x.ChangeTimestamp)
                        .Take(1)
                        .Select(lastItem => new LineChangedMessage(new Line // BlueTolk 3.0 skickas endast sista docentered
                        {
                            Speaker = ApplicationContext.Instance.Session.Speakers.Items.Select(x => new Speaker
                            {
                                Name = x.Name,
                                SpeakerId = x.Id,
                                Color = $"{x.Color.R.ToString("X2")}{x.Color.G.ToString("X2")}{x.Color.B.ToString("X2")}"
                            }
                            ).SingleOrDefault(x => x.SpeakerId == lastItem.SpeakerId),
                            LineId = lastItem.LineId - 1, // 1-baserat i Blåtolk (sessionbuffer börjar på 0. websocket-server plussar på med 1
                            CaptionerId = lastItem.CaptionerId,
                            SessionId = 1,
                            Text = lastItem.Text,
                            Timestamp = new DateTime(lastItem.ChangeTimestamp)
                        })))
                    .ToList();

            LineChangedMessage line;
            // Items with null text are dropped. The rest are copied into new Line objects with
            // SessionId 1 and the same 200-character cut plus "...".
            foreach (LineChangedMessage message in replaySessionMessages.Where(x => x.Line.Text != null))
            {
                line = new LineChangedMessage(
                    new Line()
                    {
                        Speaker = message.Line.Speaker,
                        LineId = message.Line.LineId,
                        SessionId = 1,
                        Text = message.Line.Text.Length > 200 ? message.Line.Text.Substring(0, 200) + "..." : message.Line.Text,
                        Timestamp = message.Line.Timestamp,
                        IsDeleted = message.Line.IsDeleted,
                        CaptionerId = message.Line.CaptionerId
                    });

                messages.Add(line);
            }
            return messages;
        }

        /// <summary>
        /// Only speakers with an Ordinal are sent, all in one SpeakersChangedMessage. With none,
        /// the message carries an empty list.
        /// </summary>
        internal static List<Message> GetSpeakers()
        {
            List<Speaker> speakers = ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal.HasValue)
                .Select(x => new Speaker
                {
                    Name = x.Name,
                    SpeakerId = x.Id,
                    Color = $"{x.Color.R.ToString("X2")}{x.Color.G.ToString("X2")}{x.Color.B.ToString("X2")}"
                }).ToList();

            return new List<Message>() { new SpeakersChangedMessage(speakers) };
        }

        internal static List<Message> GetShowSpeakerName()
        {
            return new List<Message>() { new ShowSpeakerNameChangedMessage(ApplicationContext.Instance.Session.ShowSpeakerName) };
        }

        /// <summary>
        /// Devices are handled one after another, each awaited in turn. A queue is sent only when
        /// it is non-empty and its last read result passes HasValidSessionPin; Result values from
        /// SendQueueAsync are not inspected.
        /// </summary>
        internal static async Task SendMessagesAsync()
        {
            foreach (KeyValuePair<Guid, DeviceMessageQueue> deviceMessageQueue in DeviceMessageQueues)
            {
                if (deviceMessageQueue.Value.Messages.Any() && HasValidSessionPin(deviceMessageQueue.Value.ReadResult))
                {
                    await SendQueueAsync(deviceMessageQueue.Key);
                }
            }
        }

        /// <summary>
        /// Adds one ping to each empty queue, so an empty queue gets a message to send within about
        /// 3 s while the timer runs.
        /// </summary>
        private static void TimerCheckConcurentQueMessages_Tick(object sender, System.EventArgs e)
        {
            foreach (KeyValuePair<Guid, DeviceMessageQueue> deviceMessageQueue in DeviceMessageQueues)
            {
                // Not while a merge replaces the queue, which would drop the ping.
                lock (deviceMessageQueue.Value)
                {
                    if (!deviceMessageQueue.Value.Messages.Any())
                    {
                        deviceMessageQueue.Value.Messages.Enqueue(new Message(MessageTypeEnum.PingMessage));
                    }
                }
            }
        }

        /// <summary>
        /// Handles one advertisement. It opens the device and service, reads the app's status
        /// uncached, registers or refreshes the app's queue, then takes the first matching branch
        /// of four: send desktop info, send a PIN verdict, resend desktop info, or drain the queue.
        /// Each branch ends the handler after one action. Because the handler is async void, the
        /// catch below is the only place its exceptions are handled.
        /// </summary>
        private static async void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            try
            {
                if (args == null)
                {
                    Debug.WriteLine("args is null");
                    return;
                }


                // Resolves the device from the advertised address. It is null when the address
                // cannot be resolved, and it is disposed when the handler ends.
                using (BluetoothLEDevice device = await BluetoothLEDevice.FromBluetoothAddressAsync(args.BluetoothAddress))
                {
                    if (device == null)
                    {
                        return;
                    }

                    GattDeviceServicesResult gattServicesResult = await device.GetGattServicesForUuidAsync(Guid.Parse(SERVICE_UUID));// AccessDenied kan komma härifrån, är oklart när, finns ingen information om orsaken sparad

                    if (gattServicesResult.Status != GattCommunicationStatus.Success)
                    {
                        return;
                    }

                    GattDeviceService service = gattServicesResult.Services.FirstOrDefault();

                    if (service == null)
                    {
                        return;
                    }

                    using (service)
                    {
                        GattCharacteristicsResult gattCharacteristicsResult = await service.GetCharacteristicsForUuidAsync(Guid.Parse(CHARACTERISTIC_READ_UUID));// AccessDenied kan komma härifrån, är oklart när, finns ingen information om orsaken sparad.

                        if (gattCharacteristicsResult.Status != GattCommunicationStatus.Success)
                        {
                            return;
                        }

                        GattCharacteristic characteristic = gattCharacteristicsResult.Characteristics.FirstOrDefault();

                        if (characteristic == null)
                        {
                            return;
                        }
                        if (!characteristic.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Read))
                        {
                            return;
                        }

                        // Uncached reads from the device itself rather than from a value Windows
                        // cached, so each advertisement sees the app's current status.
                        GattReadResult result = await characteristic.ReadValueAsync(BluetoothCacheMode.Uncached);

                        if (result.Status == GattCommunicationStatus.Success)
                        {
                            var reader = DataReader.FromBuffer(result.Value);
                            var input = new byte[reader.UnconsumedBufferLength];
                            reader.ReadBytes(input);
                            var value = Encoding.Default.GetString(input);
                            // An empty or "null" payload deserializes to null and is ignored
                            // below. Malformed JSON throws and ends in the catch.
                            var readResult = JsonConvert.DeserializeObject<ReadResult>(value);

                            if (readResult == null)
                            {
                                return;
                            }

                            // An app with no UUID cannot be keyed, so it gets no queue and no
                            // reply.
                            if (readResult.MobileAppUuid.Equals(Guid.Empty))
                            {
                                return;
                            }

                            // Guid.Empty means no desktop chosen yet. An app that chose another
                            // desktop's UUID is ignored.
                            if (readResult.SelectedDesktopUuid != Guid.Empty && !readResult.SelectedDesktopUuid.Equals(DesktopChangedMessage.DesktopInfo.Uuid))
                            {
                                return;
                            }

                            // Holds the PIN from this app's previous read, captured before
                            // AddOrUpdate overwrites ReadResult. The PIN branch below compares
                            // against it, so a repeat of "1234" gets no second verdict while a new
                            // "5678" does.
                            string mobilePin = null;
                            // Matching on the dictionary key yields at most one entry. When none
                            // matches, the default pair has a null Value, hence the Equals check
                            // before reading it.
                            KeyValuePair<Guid, DeviceMessageQueue> deviceMessageQueue = DeviceMessageQueues.SingleOrDefault(x => x.Key == readResult.MobileAppUuid);
                            if (!deviceMessageQueue.Equals(default(KeyValuePair<Guid, DeviceMessageQueue>)))
                            {
                                mobilePin = deviceMessageQueue.Value.ReadResult.SessionPin;
                            }

                            // A device is keyed by the app UUID it reports, not by its Bluetooth
                            // address. A first sighting builds a queue preloaded with the
                            // speakers, then the show-speaker-name setting, then the replayed
                            // lines. A later sighting keeps its queue and only refreshes address,
                            // device id and the read result, so nothing pending is lost when the
                            // address changes.
                            DeviceMessageQueue currentDevice = DeviceMessageQueues.AddOrUpdate(readResult.MobileAppUuid, key =>
                            {
                                var messages = new List<Message>();
                                messages.AddRange(GetSpeakers());
                                messages.AddRange(GetShowSpeakerName());
                                messages.AddRange(GetLines());

                                return new DeviceMessageQueue
                                {
                                    AppUid = readResult.MobileAppUuid,
                                    DeviceAddress = args.BluetoothAddress,
                                    DeviceId = device.DeviceId,
                                    IsConnected = true,
                                    ReadResult = readResult,
                                    Messages = new ConcurrentQueue<Message>(messages)
                                };
                            }, (key, existing) =>
                            {
                                existing.DeviceAddress = device.BluetoothAddress;
                                existing.DeviceId = device.DeviceId;
                                existing.ReadResult = readResult;

                                return existing;
                            });

                            // Branch for an app that is not logged in and has chosen no desktop:
                            // it is sent this desktop's identity so it can select it.
                            if (!readResult.IsLogged && readResult.SelectedDesktopUuid == Guid.Empty)
                            {

                                // Every branch fetches the write characteristic again and requires
                                // the Write property. Any failure returns silently and leaves the
                                // queue unchanged for the next advertisement.
                                GattCharacteristicsResult gattCharctersiticsResult = await service.GetCharacteristicsForUuidAsync(Guid.Parse(CHARACTERISTIC_WRITE_UUID));

                                if (gattCharctersiticsResult.Status != GattCommunicationStatus.Success)
                                {
                                    return;
                                }

                                GattCharacteristic write = gattCharctersiticsResult.Characteristics.FirstOrDefault();

                                if (write == null)
                                {
                                    return;
                                }

                                if (!write.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
                                {
                                    return;
                                }

                                // The write result is not checked. A failed write is simply
                                // retried on this app's next advertisement, because its status
                                // still matches this branch.
                                await WriteAsync(write, DesktopChangedMessage, args.BluetoothAddress);// Returnerar null om enheten är inaktiv
                                return;
                            }
                            // Branch for an app that is not logged in and reports a PIN different
                            // from the one previously stored for it; the app then gets a success
                            // or failure reply.
                            if (!readResult.IsLogged && readResult.SessionPin != null && !readResult.SessionPin.Equals(mobilePin)) // Ny enhet som inte tidigare haft logininformation
                            {
                                GattCharacteristicsResult gattCharctersiticsResult = await service.GetCharacteristicsForUuidAsync(Guid.Parse(CHARACTERISTIC_WRITE_UUID));

                                if (gattCharctersiticsResult.Status != GattCommunicationStatus.Success)
                                {
                                    return;
                                }

                                GattCharacteristic characteristicWrite = gattCharctersiticsResult.Characteristics.FirstOrDefault();

                                if (characteristicWrite == null)
                                {
                                    return;
                                }

                                if (!characteristicWrite.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
                                {
                                    return;
                                }
                                ReadResponseChangedMessage readResponse;

                                // Success requires an exact match with the current desktop PIN and
                                // a non-empty app PIN. A null desktop PIN makes Equals false, so
                                // the app is told the PIN is invalid.
                                if (readResult.SessionPin.Equals(SessionPin) && readResult.SessionPin != "")
                                {
                                    readResponse = new ReadResponseChangedMessage(new ReadResponse { Message = LocalResource.ResourceManager.GetString("LoginSuccess"), Success = true });
                                }
                                else
                                {
                                    readResponse = new ReadResponseChangedMessage(new ReadResponse { Message = LocalResource.ResourceManager.GetString("InvalidPin"), Success = false });
                                }

                                await WriteAsync(characteristicWrite, readResponse, args.BluetoothAddress);// Returnerar null om enheten är inaktiv

                                return;
                            }
                            // Reached by an app that has chosen a desktop but is not logged in and
                            // reports no PIN or an unchanged PIN; it is sent this desktop's
                            // identity again.
                            if (readResult.SelectedDesktopUuid != Guid.Empty && !readResult.IsLogged)
                            {
                                GattCharacteristicsResult gattCharctersiticsResult = await service.GetCharacteristicsForUuidAsync(Guid.Parse(CHARACTERISTIC_WRITE_UUID));

                                if (gattCharctersiticsResult.Status != GattCommunicationStatus.Success)
                                {
                                    return;
                                }

                                GattCharacteristic write = gattCharctersiticsResult.Characteristics.FirstOrDefault();

                                if (write == null)
                                {
                                    return;
                                }

                                if (!write.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
                                {
                                    return;
                                }

                                await WriteAsync(write, DesktopChangedMessage, args.BluetoothAddress);// Returnerar null om enheten är inaktiv
                                return;
                            }
                            // Branch for a logged-in app whose PIN matches, with messages pending:
                            // the queue is drained through the characteristic from this
                            // connection. A logged-in app with a mismatched PIN gets nothing.
                            if (HasValidSessionPin(readResult) && currentDevice.Messages.Any())
                            {
                                GattCharacteristicsResult gattCharctersiticsResult = await service.GetCharacteristicsForUuidAsync(Guid.Parse(CHARACTERISTIC_WRITE_UUID));

                                if (gattCharctersiticsResult.Status != GattCommunicationStatus.Success)
                                {
                                    return;
                                }

                                GattCharacteristic write = gattCharctersiticsResult.Characteristics.FirstOrDefault();

                                if (write == null)
                                {
                                    return;
                                }

                                if (!write.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
                                {
                                    return;
                                }

                                await WriteMessagesAsync(write, currentDevice);// Returnerar null om enheten är inaktiv
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends handling of this advertisement and is only logged, so one bad
                // device does not stop the watcher's later events.
                Debug.WriteLine($"EXCEPTION: {ex}");
            }
        }

        private static void Watcher_Stopped(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementWatcherStoppedEventArgs args)
        {
            if (args != null)
            {
            }
        }

        /// <summary>
        /// Finds the queue by its AppUid, reconnects by the stored address, requires a Connected
        /// status, opens the service and write characteristic, and drains the queue. Each failure
        /// step returns a Result naming the error; an exception is logged and null is returned.
        /// </summary>
        private static async Task<Result> SendQueueAsync(Guid appUid)
        {
            Result result = null;

            try
            {
                KeyValuePair<Guid, DeviceMessageQueue> deviceMessageQueue = DeviceMessageQueues.SingleOrDefault(x => x.Value.AppUid == appUid);

                if (deviceMessageQueue.Equals(default(KeyValuePair<Guid, DeviceMessageQueue>)))
                {
                    return new Result { Success = false, Error = BluetoothErrors.DeviceNotFound.ToString() };
                }

                using (BluetoothLEDevice device = await BluetoothLEDevice.FromBluetoothAddressAsync(deviceMessageQueue.Value.DeviceAddress))
                {
                    if (device == null)
                    {
                        return new Result { Success = false, Error = BluetoothErrors.DeviceNotFound.ToString() };
                    }

                    if (device.ConnectionStatus != BluetoothConnectionStatus.Connected)
                    {
                        return new Result { Success = false, Error = BluetoothErrors.DeviceDisconnected.ToString() };
                    }

                    GattDeviceServicesResult gattServicesResult = await device.GetGattServicesForUuidAsync(Guid.Parse(SERVICE_UUID));// GetGattServicesForUuidAsync returns FAILED if device is on but out of range

                    if (gattServicesResult.Status != GattCommunicationStatus.Success)
                    {
                        return new Result { Success = false, Error = BluetoothErrors.GetGattServicesForUuiAsyncFailed.ToString() };
                    }

                    GattDeviceService service = gattServicesResult.Services.FirstOrDefault();

                    if (service == null)
                    {
                        return new Result { Success = false, Error = BluetoothErrors.NoServiceReturned.ToString() };
                    }

                    using (service)
                    {
                        GattCharacteristicsResult gattCharctersiticsResult = await service.GetCharacteristicsForUuidAsync(Guid.Parse(CHARACTERISTIC_WRITE_UUID));

                        if (gattCharctersiticsResult.Status != GattCommunicationStatus.Success)
                        {
                            return new Result { Success = false, Error = BluetoothErrors.GetCharacteristicsForUuidAsyncFailed.ToString() };
                        }

                        GattCharacteristic characteristic = gattCharctersiticsResult.Characteristics.FirstOrDefault();

                        if (characteristic == null)
                        {
                            return new Result { Success = false, Error = BluetoothErrors.NoCharacteristicReturned.ToString() };
                        }

                        using (DataWriter writer = new DataWriter())
                        {
                            result = await WriteMessagesAsync(characteristic, deviceMessageQueue.Value);
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"EXCEPTION: {ex}");
            }

            return result;
        }

        /// <summary>
        /// Peeks, writes, then dequeues, so a message leaves the queue only after an acknowledged
        /// write. The loop ends when the queue is empty or after 3 failed writes in a row; a
        /// success resets the count. Example: A fails twice then succeeds, then B fails three
        /// times, giving six writes with B still queued. It returns the last write's result, or an
        /// unset Result (Success false) if the queue was empty.
        /// </summary>
        private static async Task<Result> WriteMessagesAsync(GattCharacteristic characteristic, DeviceMessageQueue deviceMessageQueue)
        {
            int numberOfTries = 0;
            Result result = new Result();
            // A merge replaces the device's queue: this drain peeks and dequeues the queue it
            // started on, and what the merge took over is sent on the next drain.
            ConcurrentQueue<Message> messages = deviceMessageQueue.Messages;

            try
            {
                while (messages.TryPeek(out Message message) && numberOfTries < 3)
                {
                    LineChangedMessage line = message as LineChangedMessage;
                    if (line != null)
                    {
                        Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Peek {line.Line.LineId}");
                    }

                    // A null result, meaning WriteAsync caught an exception, counts as a failed
                    // try.
                    result = await WriteAsync(characteristic, message, deviceMessageQueue.DeviceAddress);

                    if (result != null && result.Success)
                    {
                        if (!messages.TryDequeue(out Message dequeuedMessage))
                        {
                            Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Dequeue failed");
                        }
                        else
                        {
                            // A reference mismatch means the head changed between TryPeek and
                            // TryDequeue. That happens if another drain of the same queue or
                            // EmptyQueue ran at the same time, and the case is only logged.
                            if (!ReferenceEquals(dequeuedMessage, message))
                            {
                                if (line != null)
                                {
                                    // The dequeued message may be of another type.
                                    Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Dequeued incorrect message LINEID: {line.Line.LineId} TEXT: {(dequeuedMessage as LineChangedMessage)?.Line.Text}");
                                }
                            }
                            else
                            {
                                if (line != null)
                                {
                                    Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Dequeue LINEID: {line.Line.LineId}");
                                }
                            }
                        }

                        numberOfTries = 0;
                        dequeuedMessage = null;
                    }
                    else
                    {
                        numberOfTries++;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }

            return result;
        }

        /// <summary>
        /// Serializes the whole message to JSON with Newtonsoft defaults and writes it as one value
        /// with WriteWithResponse, so the status reflects the device's acknowledgement. A null
        /// characteristic gives NoCharacteristicReturned, a non-success status gives
        /// WriteValueWithResultAsyncFailed, and a caught exception gives null.
        /// </summary>
        private static async Task<Result> WriteAsync(GattCharacteristic characteristic, Message message, ulong bluetoothAddress)
        {
            if (characteristic == null)
            {
                return new Result { Success = false, Error = BluetoothErrors.NoCharacteristicReturned.ToString() };
            }

            using (DataWriter writer = new DataWriter())
            {
                try
                {
                    string json = JsonConvert.SerializeObject(message);
                    // The DataWriter's default encoding is UTF-8, so the JSON goes out as UTF-8
                    // bytes.
                    writer.WriteString(json);

                    // DetachBuffer hands the written bytes to the call and leaves the writer
                    // empty, so disposing the writer afterwards does not touch the sent buffer.
                    var writeResult = await characteristic.WriteValueWithResultAsync(writer.DetachBuffer(), GattWriteOption.WriteWithResponse);

                    if (writeResult.Status != GattCommunicationStatus.Success)
                    {
                        Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Wrote Error {writeResult.Status} {writeResult.ProtocolError} to {bluetoothAddress}");
                        return new Result { Success = false, Error = BluetoothErrors.WriteValueWithResultAsyncFailed.ToString() };
                    }

                    Debug.WriteLine($"[{Thread.CurrentThread.ManagedThreadId}] Wrote {json} to {bluetoothAddress}");
                    return new Result { Success = true, Error = String.Empty };
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads desktopGuid from app settings. When it is empty, a new GUID is generated, saved to
        /// the executable's config and the section refreshed, so later reads and later runs see the
        /// same UUID. The name sent to apps is the machine name.
        /// </summary>
        private static DesktopChangedMessage GetDesktopInfo()
        {
            string desktopGuid = ConfigurationManager.AppSettings["desktopGuid"];

            if (!desktopGuid.Any())
            {
                Configuration currentConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                KeyValueConfigurationCollection currentConfigAppSettings = currentConfig.AppSettings.Settings;
                desktopGuid = Guid.NewGuid().ToString();
                currentConfigAppSettings["desktopGuid"].Value = desktopGuid;
                currentConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(currentConfig.AppSettings.SectionInformation.Name);
            }

            // new Guid(string) throws FormatException if the stored setting is not a GUID, and
            // that failure surfaces in the static constructor.
            return new DesktopChangedMessage(new DesktopInfo { Uuid = new Guid(desktopGuid), Name = Environment.MachineName });
        }

        /// <summary>
        /// Compacts a merged message list. The messages that are not line messages (speakers,
        /// show-speaker-name, pings) go first in their order, then one line message per line id,
        /// the one with the newest timestamp, ordered oldest to newest. Example: id 4 at 10:01 and
        /// 10:03 plus id 5 at 10:02 gives id 4 (10:03) after id 5 (10:02).
        /// </summary>
        private static ConcurrentQueue<Message> Enqueue(List<Message> messages)
        {
            var concurrentQueue = new ConcurrentQueue<Message>();
            // ToList takes the snapshot before RemoveAll runs. A lazy query would be evaluated
            // after the removal and yield nothing.
            IEnumerable<Message> otherMessages = messages.Where(x => !(x is LineChangedMessage)).ToList();
            // Removes those messages from the caller's list as well, since the list is changed in
            // place.
            messages.RemoveAll(x => !(x is LineChangedMessage));
            List<Message> lineChangedMessages = messages
                .Where(x => x is LineChangedMessage)
                .GroupBy(x => ((LineChangedMessage)x).Line.LineId)
                .Select(x =>
                {
                    DateTime? max = x.Max(y => ((LineChangedMessage)y).Line.Timestamp);
                    return x.First(y => ((LineChangedMessage)y).Line.Timestamp == max);
                })
                .OrderBy(x => ((LineChangedMessage)x).Line.Timestamp)
                .ToList();

            // Inserting at index 0 puts the non-line messages ahead of all lines while keeping
            // their own order.
            lineChangedMessages.InsertRange(0, otherMessages);

            foreach (Message message in lineChangedMessages)
            {
                concurrentQueue.Enqueue(message);
            }

            return concurrentQueue;
        }

        /// <summary>
        /// Dequeues until the queue reports empty and logs each removed message. It changes the
        /// queue object in place, which any drain holding the same object also sees.
        /// </summary>
        private static void EmptyQueue(ConcurrentQueue<Message> messages)
        {
            while (messages.TryDequeue(out Message message))
            {
                Debug.WriteLine($"Dequeued: ${message}");
            }
        }

        /// <summary>
        /// True only if a read result exists, the app reports being logged in, the desktop PIN is
        /// non-empty, and both PINs match exactly (ordinal, case-sensitive). Example: desktop ""
        /// with app "" gives false. The local copy keeps a concurrent PIN change from swapping the
        /// value between the null check and the comparison.
        /// </summary>
        private static bool HasValidSessionPin(ReadResult readResult)
        {
            string currentPin = SessionPin;
            return readResult != null
                && readResult.IsLogged
                && !string.IsNullOrEmpty(currentPin)
                && currentPin.Equals(readResult.SessionPin);
        }

        /// <summary>
        /// True when any LineId appears more than once among line messages. Non-line messages such
        /// as two pings are ignored, and an empty list gives false.
        /// </summary>
        private static bool HasDuplicates(List<Message> messages)
        {
            return messages
                .Where(x => x is LineChangedMessage)
                .GroupBy(x => ((LineChangedMessage)x).Line.LineId)
                .Any(g => g.Count() > 1);
        }
    }
}
