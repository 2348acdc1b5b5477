/*
 * Root model for the application. It builds every collection, seeds default key bindings, obtains
 * a session PIN, and reads from or writes to database.json. Load copies selected collections from
 * a freshly deserialized instance into this one. Save, triggered by collection changes, queues a
 * throttled write of ApplicationContext.Instance.Model rather than of itself. Until Load runs, the
 * collections hold the constructor's defaults.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace BeltaFen.Desktop.Models
{
    internal class MainDomainModel
    {
        private const string FILE_NAME = "database.json";

        [JsonProperty]
        internal SettingsDomainModel Settings;
        [JsonProperty]
        internal KeyboardDeviceCollectionDomainModel Keyboards { get; set; }
        [JsonProperty]
        internal CaptionerCollectionDomainModel Captioners { get; set; }
        internal AbbreviationCollectionDomainModel Abbreviations { get; set; }
        public ScreenDeviceCollectionDomainModel Screens { get; set; }
        [JsonProperty]
        internal ListCollectionDomainModel Lists { get; set; }
        [JsonProperty]
        internal CategoryCollectionDomainModel Categories { get; set; }
        /// <summary>
        /// ConcurrentBag allows adding and enumerating from several threads but keeps no order, so
        /// FirstOrDefault over it has no defined preference among several matches.
        /// </summary>
        [JsonProperty]
        internal ConcurrentBag<KeyBindingDomainModel> KeyBindings { get; set; }
        /// <summary>
        /// Ignored by JSON, so a loaded copy's Notifications is the empty collection its
        /// constructor made, and Load hands that collection over.
        /// </summary>
        [JsonIgnore]
        internal NotificationCollectionDomainModel Notifications { get; set; }
        [JsonProperty]
        internal ScriptCollectionDomainModel Scripts { get; set; }
        internal ScriptLineCollectionDomainModel ScriptLines { get; set; }
        internal event EventHandler<Desktop.EventArgs.NewSessionPinGeneratedEventArgs> SessionPinChanged;
        [JsonProperty]
        internal string SessionPin { get; set; }

        private Views.Throttle throttle;
        public MainDomainModel()
        {
            this.Keyboards = new KeyboardDeviceCollectionDomainModel();
            this.Captioners = new CaptionerCollectionDomainModel();
            this.Screens = new ScreenDeviceCollectionDomainModel();
            this.Lists = new ListCollectionDomainModel();
            this.Categories = new CategoryCollectionDomainModel();
            this.Settings = new SettingsDomainModel();
            this.KeyBindings = new ConcurrentBag<KeyBindingDomainModel>(KeyBindingDomainModel.DefaultKeyBindings());
            this.Notifications = new NotificationCollectionDomainModel();
            this.Abbreviations = new AbbreviationCollectionDomainModel();
            this.Scripts = new ScriptCollectionDomainModel();
            this.ScriptLines = new ScriptLineCollectionDomainModel();

            // Every tracked collection change schedules a throttled save; lists and categories also
            // save on a change inside one of them. Collections swapped in by Load keep the
            // handlers of the copy they were loaded with, which saves the application's model too.
            this.Lists.Changed += (sender, e) => this.Save();
            this.Keyboards.CollectionChanged += (sender, e) => this.Save();
            this.Screens.CollectionChanged += (sender, e) => this.Save();
            this.Categories.Changed += (sender, e) => this.Save();
            this.Notifications.CollectionChanged += (sender, e) => this.Save();
            this.Abbreviations.CollectionChanged += (sender, e) => this.Save();
            this.Scripts.CollectionChanged += (sender, e) => this.Save();
            this.ScriptLines.CollectionChanged += (sender, e) => this.Save();

            // A non-empty sessionPin from app settings is reused. Otherwise a new four-digit PIN
            // is generated and written back to the executable's config.
            var pin = ConfigurationManager.AppSettings["sessionPin"];
            if (pin.Any())
            {
                this.SessionPin = pin;
            }
            else
            {
                this.SessionPin = this.GenerateRandomNumber();
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                KeyValueConfigurationCollection settings = config.AppSettings.Settings;
                settings["sessionPin"].Value = this.SessionPin;
                // Only modified settings are written. RefreshSection then drops the cached
                // section, so the next AppSettings read returns the new PIN.
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
            }
        }

        public void Load()
        {
            MainDomainModel domainModel;
            // When Serializer returns null, a default instance stands in, so the copies below
            // never start from null.
            domainModel = Serializer.Load<MainDomainModel>(MainDomainModel.FILE_NAME) ?? new MainDomainModel();

            foreach (ScriptDomainModel script in domainModel.Scripts.Items)
            {
                script.IsInPreviewMode = false;
                script.IsActive = false;
                script.IsInEditStatus = false;
                script.ActiveLineId = 1;
                script.StartPosition = 0;
            }

            // Keyboards, Screens, Abbreviations and ScriptLines are not copied; they keep the
            // instances this object built.
            this.Lists = domainModel.Lists;
            this.Categories = domainModel.Categories;
            this.KeyBindings = domainModel.KeyBindings;
            // The Settings object itself is kept and only its two parts are swapped, so code
            // holding this.Settings sees the loaded values.
            this.Settings.ApplicationSettings = domainModel.Settings.ApplicationSettings;
            this.Settings.SessionSettings = domainModel.Settings.SessionSettings;
            this.Notifications = domainModel.Notifications;
            this.Scripts = domainModel.Scripts;
            this.Captioners = domainModel.Captioners;
        }

        /// <summary>
        /// Static helper that reads only the keyboards saved in the file. It falls back to an empty
        /// default set when there is no file.
        /// </summary>
        internal static KeyboardDeviceCollectionDomainModel LoadKeyboards(string fileName = FILE_NAME)
        {
            var domainModel = Serializer.Load<MainDomainModel>(fileName);
            domainModel = domainModel ?? new MainDomainModel();

            return domainModel.Keyboards;
        }

        internal KeyBindingDomainModel GetKeyBindingByCommandAndKeyBindingModeType(KeyboardShortcut keyboardShortcut, KeyBindingModeType keyBindingModeType)
        {
            // First narrows the bindings to those with the same KeyCode and exactly the given mode
            // type.
            var keyBindings = this.KeyBindings.Where(x => x.KeyboardShortcut.KeyCode.Equals(keyboardShortcut.KeyCode) && x.KeyBindingModeType == keyBindingModeType).ToList();
            KeyBindingDomainModel keyBinding = new KeyBindingDomainModel();
            // Without modifiers, only a binding with null or empty modifiers matches. With
            // modifiers, both lists must match element by element in the same order, so [A, B]
            // does not match [B, A].
            if (keyboardShortcut.RawModifierKeys == null || !keyboardShortcut.RawModifierKeys.Any())
            {
                // SingleOrDefault returns null when nothing matches and throws when two bindings
                // qualify. A mode type whose value is zero never matches, because the bitwise test
                // then yields zero.
                keyBinding = keyBindings.SingleOrDefault(x => x.KeyboardShortcut.KeyCode == keyboardShortcut.KeyCode && (x.KeyBindingModeType & keyBindingModeType) != 0 && (x.KeyboardShortcut.RawModifierKeys == null || x.KeyboardShortcut.RawModifierKeys.Count == 0));
            }
            else
            {
                keyBinding = keyBindings.SingleOrDefault(x => x.KeyboardShortcut.RawModifierKeys != null && (x.KeyBindingModeType & keyBindingModeType) != 0 && x.KeyboardShortcut.KeyCode == keyboardShortcut.KeyCode && x.KeyboardShortcut.RawModifierKeys.SequenceEqual(keyboardShortcut.RawModifierKeys));
            }
            return keyBinding;
        }

        internal KeyBindingDomainModel GetKeyBindingByType(KeyBindingType type)
        {
            // Returns the first binding whose Name equals the type, or null when none does.
            return this.KeyBindings.FirstOrDefault(x => x.Name.Equals(type));
        }

        internal void SendNotification(string message)
        {
            // The name is the current time to the millisecond. The text is prefixed with the time
            // of day in hours, minutes and seconds.
            ApplicationContext.Instance.Model.Notifications.Add(new NotificationDomainModel() { Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"), Notification = $"{DateTime.Now.ToString("HH:mm:ss")}: {message}" });
        }

        internal void SendNotification(string keyboardName, string message)
        {
            ApplicationContext.Instance.Model.Notifications.Add(new NotificationDomainModel() { Name = DateTime.Now.ToString("yyyyMMddHHmmssfff"), Notification = $"{DateTime.Now.ToString("HH:mm:ss")}: {keyboardName} {message}" });
        }

        public string GenerateRandomNumber()
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                var bytes = new byte[4];
                rng.GetBytes(bytes);
                // Four random bytes are read as an unsigned int, reduced modulo 9999 to the range
                // 0 to 9998, and zero-padded. For example, 123456 % 9999 = 3468 gives "3468", and
                // 42 gives "0042".
                return (BitConverter.ToUInt32(bytes, 0) % 9999).ToString("D4");
            }
        }

        internal void OnSessionPinChanged(string pin)
        {
            // This only raises the event with the given PIN; SessionPin itself is left as it is.
            this.SessionPinChanged?.Invoke(this, new Desktop.EventArgs.NewSessionPinGeneratedEventArgs(pin));
        }

        /// <summary>
        /// Many quick changes fold into one write through the throttle, set to 100. database.json
        /// holds the application's model, whichever copy asks for the write.
        /// </summary>
        internal void Save()
        {
            // The field is read once into a local, so the null test and Tick use the same
            // instance.
            var throttle = this.throttle;
            if (throttle == null)
            {
                Views.Throttle updated = new Views.Throttle(() =>
                {
                    // Serializes ApplicationContext.Instance.Model as it stands when the write
                    // runs, not as it was when Save was called.
                    Serializer.Save(fileName: MainDomainModel.FILE_NAME, data: ApplicationContext.Instance.Model);
                }, 100);
                // If another thread stored a throttle first, this one is discarded and the stored
                // one is read back, so only one throttle is ever kept.
                Interlocked.CompareExchange(ref this.throttle, updated, null);

                throttle = this.throttle;
            }

            throttle.Tick();
        }
    }
}
