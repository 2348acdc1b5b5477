/*
 * Holds one script: an id, a shortcode, active, preview and edit flags, the active line id, a
 * start position, the id of the captioner playing it, and its collection of lines. Every property
 * stores into a private field and calls OnPropertyChanged with old and new values only when the
 * value differs. The constructor puts an empty line collection in place, so Lines is not null on a
 * new instance.
 */
using System;
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ScriptDomainModel : NamedDomainModel
    {
        private int _id;
        private bool _isActive;
        private string _shortcode;
        private int _activeLineId;
        private int _startPosition;
        private int _playingByCaptionerId;
        private bool _isInPreviewMode;
        private bool _isInEditStatus;

        /// <summary>
        /// Replaced as a whole through Lines; the setter never copies items over from the old
        /// collection.
        /// </summary>
        private ScriptLineCollectionDomainModel _lines;

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    var oldValue = Id;
                    _id = value;
                    OnPropertyChanged(nameof(Id), oldValue, Id);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    var oldValue = IsActive;
                    _isActive = value;
                    OnPropertyChanged(nameof(IsActive), oldValue, IsActive);
                }
            }
        }

        public string Shortcode
        {
            get
            {
                return _shortcode;
            }
            set
            {
                // Ordinal and case-sensitive, like the other string properties in these models.
                if (!string.Equals(_shortcode, value, StringComparison.Ordinal))
                {
                    var oldValue = Shortcode;
                    _shortcode = value;
                    OnPropertyChanged(nameof(Shortcode), oldValue, Shortcode);
                }
            }
        }

        /// <summary>
        /// Like every int field here, this defaults to 0, so assigning 0 to a fresh instance raises
        /// nothing.
        /// </summary>
        public int ActiveLineId
        {
            get
            {
                return _activeLineId;
            }
            set
            {
                if (_activeLineId != value)
                {
                    var oldValue = ActiveLineId;
                    _activeLineId = value;
                    OnPropertyChanged(nameof(ActiveLineId), oldValue, ActiveLineId);
                }
            }
        }

        /// <summary>
        /// There is no range check, so negative or out-of-range positions are stored as given.
        /// </summary>
        public int StartPosition
        {
            get
            {
                return _startPosition;
            }
            set
            {
                if (_startPosition != value)
                {
                    var oldValue = StartPosition;
                    _startPosition = value;
                    OnPropertyChanged(nameof(StartPosition), oldValue, StartPosition);
                }
            }
        }

        public int PlayingByCaptionerId
        {
            get
            {
                return _playingByCaptionerId;
            }
            set
            {
                if (_playingByCaptionerId != value)
                {
                    var oldValue = PlayingByCaptionerId;
                    _playingByCaptionerId = value;
                    OnPropertyChanged(nameof(PlayingByCaptionerId), oldValue, PlayingByCaptionerId);
                }
            }
        }

        public bool IsInPreviewMode { 
        get
            {
                return _isInPreviewMode;
            }
            set
            {
                if (_isInPreviewMode != value)
                {
                    var oldValue = IsInPreviewMode;
                    _isInPreviewMode = value;
                    OnPropertyChanged(nameof(IsInPreviewMode), oldValue, IsInPreviewMode);
                }
            }
        }

        public bool IsInEditStatus
        {
            get
            {
                return _isInEditStatus;
            }
            set
            {
                if (_isInEditStatus != value)
                {
                    var oldValue = IsInEditStatus;
                    _isInEditStatus = value;
                    OnPropertyChanged(nameof(IsInEditStatus), oldValue, IsInEditStatus);
                }
            }
        }

        #region Serialized properties

        /// <summary>
        /// Lines is the one member of this class marked with [JsonProperty].
        /// </summary>
        [JsonProperty]
        public ScriptLineCollectionDomainModel Lines
        {
            get
            {
                return _lines;
            }
            set
            {
                // Assigning the same instance raises nothing, because Equals treats an object as
                // equal to itself.
                if (!Equals(_lines, value))
                {
                    var oldValue = Lines;
                    _lines = value;
                    OnPropertyChanged(nameof(Lines), oldValue, Lines);
                }
            }
        }

        #endregion

        public ScriptDomainModel()
        {
            // Assigned through the property, so this raises a change notification for Lines during
            // construction.
            Lines = new ScriptLineCollectionDomainModel();
        }
    }
}
