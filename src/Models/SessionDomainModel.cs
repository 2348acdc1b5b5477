/*
 * Holds the working session: its name, an optional file path, the speaker and captioner
 * collections, the replay entries and three display flags, and persists them through Serializer.
 * Load reads the default file, follows its SessionPath to another file when that file loads, and
 * copies the result into this instance. Save is reached from the checkbox methods and from changes
 * to the speaker and captioner collections, and writes to SessionPath or the default file. Speaker
 * changes and deletions are only announced as events here.
 */
using System.Collections.ObjectModel;
using System;
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Models
{
    class SessionDomainModel : NamedDomainModel
    {
        /// <summary>
        /// Load reads this file first, and Save writes to it whenever SessionPath is null or empty.
        /// </summary>
        private static string FILE_NAME = "session.json";
        private string _sessionName = "Session 1";
        private string _sessionPath;
        private SpeakerCollectionDomainModel _speakers;
        private CaptionerCollectionDomainModel _captioners;
        private SessionCollectionDomainModel _session;
        /// <summary>
        /// A working copy of the replay list that stays out of the file; Load rebuilds it from
        /// Session.
        /// </summary>
        private SessionCollectionDomainModel _sessionLocal;
        private bool _showSpeakerName;
        private bool _showSpeakerNameForCaptioners;
        private bool _showForegroundColor;
        /// <summary>
        /// Created on the first Save and reused afterwards, so every save goes through the same
        /// instance.
        /// </summary>
        private Throttle _throttle;

        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowSpeakerNameChanged;
        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowSpeakerNameForCaptionersChanged;
        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowForegroundColorChanged;
        internal event EventHandler<SpeakerDeletedEventArgs> SpeakerMarkedAsDeleted;
        internal event EventHandler<SpeakerChangedEventArgs> SpeakerChanged;

        public string SessionName
        {
            get
            {
                return _sessionName;
            }
            set
            {
                if(!string.Equals(_sessionName, value, StringComparison.Ordinal))
                {
                    var oldValue = SessionName;
                    _sessionName = value;
                    OnPropertyChanged(nameof(SessionName), oldValue, SessionName);
                }
            }
        }

        public string SessionPath
        {
            get
            {
                return _sessionPath;
            }
            set
            {
                if(!string.Equals(_sessionPath, value, StringComparison.Ordinal))
                {
                    var oldValue = SessionPath;
                    _sessionPath = value;
                    OnPropertyChanged(nameof(SessionPath), oldValue, SessionPath);
                }
            }
        }

        #region Serialized properties

        /// <summary>
        /// [JsonProperty] lets Json.NET read and write these members even though they are internal.
        /// </summary>
        [JsonProperty]
        internal SpeakerCollectionDomainModel Speakers {
            get
            {
                return _speakers;
            }
            set
            {
                if (!Equals(_speakers, value))
                {
                    var oldValue = Speakers;
                    _speakers = value;
                    OnPropertyChanged(nameof(Speakers), oldValue, Speakers);
                }
            }
        }

        [JsonProperty]
        internal CaptionerCollectionDomainModel Captioners
        {
            get
            {
                return _captioners;
            }
            set
            {
                if (!Equals(_captioners, value))
                {
                    var oldValue = Captioners;
                    _captioners = value;
                    OnPropertyChanged(nameof(Captioners), oldValue, Captioners);
                }
            }
        }

        [JsonProperty]
        internal SessionCollectionDomainModel Session
        {
            get
            {
                return _session;
            }
            private set
            {
                if (!Equals(_session, value))
                {
                    var oldValue = Session;
                    _session = value;
                    OnPropertyChanged(nameof(Session), oldValue, Session);
                }
            }
        }

        /// <summary>
        /// [JsonIgnore] keeps this copy out of the JSON, so it exists only in memory.
        /// </summary>
        [JsonIgnore]
        internal SessionCollectionDomainModel SessionLocal
        {
            get
            {
                return _sessionLocal;
            }
            private set
            {
                if (!Equals(_sessionLocal, value))
                {
                    var oldValue = SessionLocal;
                    _sessionLocal = value;
                    OnPropertyChanged(nameof(SessionLocal), oldValue, SessionLocal);
                }
            }
        }

        [JsonProperty]
        internal bool ShowSpeakerName
        {
            get
            {
                return _showSpeakerName;
            }
            set
            {
                if (_showSpeakerName != value)
                {
                    var oldValue = ShowSpeakerName;
                    _showSpeakerName = value;
                    OnPropertyChanged(nameof(ShowSpeakerName), oldValue, ShowSpeakerName);
                }
            }
        }

        [JsonProperty]
        internal bool ShowSpeakerNameForCaptioners
        {
            get
            {
                return _showSpeakerNameForCaptioners;
            }
            set
            {
                if (_showSpeakerNameForCaptioners != value)
                {
                    var oldValue = ShowSpeakerNameForCaptioners;
                    _showSpeakerNameForCaptioners = value;
                    OnPropertyChanged(nameof(ShowSpeakerNameForCaptioners), oldValue, ShowSpeakerNameForCaptioners);
                }
            }
        }

        [JsonProperty]
        internal bool ShowForegroundColor
        {
            get
            {
                return _showForegroundColor;
            }
            set
            {
                if (_showForegroundColor != value)
                {
                    var oldValue = ShowForegroundColor;
                    _showForegroundColor = value;
                    OnPropertyChanged(nameof(ShowForegroundColor), oldValue, ShowForegroundColor);
                }
            }
        }

        #endregion

        public SessionDomainModel()
        {
            // All four collections exist from construction, so Speakers and Captioners can be
            // subscribed to straight away.
            Session = new SessionCollectionDomainModel();
            SessionLocal = new SessionCollectionDomainModel();
            Speakers = new SpeakerCollectionDomainModel();
            Captioners = new CaptionerCollectionDomainModel();
            // Any CollectionChanged raised by these two collections calls Save. Load attaches the
            // same handlers to the instances it swaps in.
            Speakers.CollectionChanged += (sender, e) => Save();
            Captioners.CollectionChanged += (sender, e) => Save();
        }


        #region Public API

        /// <summary>
        /// The property is set before the event so handlers read the new value, then Save writes
        /// it. The event and Save run even when the value did not change; only the setter's
        /// notification is skipped in that case.
        /// </summary>
        internal void ShowSpeakerNameCheckedStateChanged(bool newValue)
        {
            ShowSpeakerName = newValue;
            ShowSpeakerNameChanged?.Invoke(this, new CheckboxCheckedChangedEventArgs(newValue));
            Save();
        }

        internal void ShowSpeakerNameForCaptionersCheckedStateChanged(bool newValue)
        {
            ShowSpeakerNameForCaptioners = newValue;
            ShowSpeakerNameForCaptionersChanged?.Invoke(this, new CheckboxCheckedChangedEventArgs(newValue));
            Save();
        }

        internal void ShowForegroundColorCheckboxChanged(bool newValue)
        {
            ShowForegroundColor = newValue;
            ShowForegroundColorChanged?.Invoke(this, new CheckboxCheckedChangedEventArgs(newValue));
            Save();
        }

        /// <summary>
        /// Only raises SpeakerChanged; nothing is saved here.
        /// </summary>
        internal void OnSpeakerChanged()
        {
            SpeakerChanged?.Invoke(this, new SpeakerChangedEventArgs());
        }

        /// <summary>
        /// Announces the id through SpeakerMarkedAsDeleted; this method neither removes nor saves
        /// the speaker.
        /// </summary>
        internal void SpeakerDeleted(int speakerId)
        {
            SpeakerMarkedAsDeleted?.Invoke(this, new SpeakerDeletedEventArgs(speakerId));
        }

        /// <summary>
        /// Replaces this instance's collections with the loaded ones. For example, if the default
        /// file names a.json and that file loads, a.json's contents win; if loading a.json gives
        /// null, the default file's data is kept with SessionPath cleared.
        /// </summary>
        public void Load()
        {
            var sessionModel = Serializer.Load<SessionDomainModel>(FILE_NAME);
            if (sessionModel == null)
            {
                // When there is no default file or the load gives null, this starts from a fresh
                // model with the default name and empty collections.
                sessionModel = new SessionDomainModel();
            }
            
            // A path that is only whitespace counts as no path here.
            if(!string.IsNullOrWhiteSpace(sessionModel.SessionPath))
            {
                var recorded = Serializer.Load<SessionDomainModel>(sessionModel.SessionPath);
                // A session file that was moved or deleted leaves the default file's session, which
                // is then saved to the default file.
                if (recorded != null)
                    sessionModel = recorded;
                else
                    sessionModel.SessionPath = null;
            }

            SessionName = sessionModel.SessionName;
            SessionPath = sessionModel.SessionPath;
            // Replacing Speakers and Captioners below swaps in new instances, so the
            // CollectionChanged handlers that save this session are attached to them as well.
            Session = sessionModel.Session;
            // The new ObservableCollection copies the item references into a separate list. Adding
            // or removing in SessionLocal leaves Session untouched, but both lists share the same
            // ReplayDomainModel objects, so editing an entry shows in both.
            SessionLocal = new SessionCollectionDomainModel { Items = new ObservableCollection<ReplayDomainModel>(sessionModel.Session.Items) };
            Speakers = sessionModel.Speakers;
            Captioners = sessionModel.Captioners;
            Speakers.CollectionChanged += (sender, e) => Save();
            Captioners.CollectionChanged += (sender, e) => Save();
            // The flags are copied through their setters, which notify only for values that differ
            // from the current ones.
            ShowSpeakerName = sessionModel.ShowSpeakerName;
            ShowSpeakerNameForCaptioners = sessionModel.ShowSpeakerNameForCaptioners;
            ShowForegroundColor = sessionModel.ShowForegroundColor;
        }

        /// <summary>
        /// The lambda reads SessionPath when it runs, not when Save is called, so the target is
        /// chosen at write time: a null or empty path writes FILE_NAME, and any other value writes
        /// to that path. The Throttle is built once with 100 as its second argument, and each call
        /// only ticks it.
        /// </summary>
        internal void Save()
        {
            (_throttle ?? (_throttle = new Throttle(() =>
            {
                Serializer.Save(!string.IsNullOrEmpty(SessionPath) ? SessionPath : FILE_NAME, this);
            }, 100))).Tick();
        }
        #endregion
    }
}
