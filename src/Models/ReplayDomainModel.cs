/*
 * Holds one replay entry: ids for area, captioner, line and speaker, two long time values, its
 * text and a deleted flag. Every property follows one pattern: compare with the stored field, and
 * only on a difference keep the old value, store the new one and call OnPropertyChanged with both.
 * Setting a property to its current value is therefore silent.
 */
using System;

namespace BeltaFen.Desktop.Models
{
    class ReplayDomainModel : NamedDomainModel
    {
        /// <summary>
        /// The int fields start at 0, so setting an id to 0 on a new instance raises no
        /// notification.
        /// </summary>
        private int _areaId;
        private int _captionerId;
        private int _lineId;
        private int _speakerId;
        private long _changeTimestamp;
        private long _start;
        private string _text;
        /// <summary>
        /// Deletion is only a flag on the entry; this class removes nothing from any collection.
        /// </summary>
        private bool _isDeleted;

        public int AreaId
        {
            get
            {
                return _areaId;
            }
            set
            {
                if (_areaId != value)
                {
                    // The old value is read before the field is overwritten, so OnPropertyChanged
                    // gets both values, such as 3 and 7 for a change from 3 to 7.
                    var oldValue = AreaId;
                    _areaId = value;
                    OnPropertyChanged(nameof(AreaId), oldValue, AreaId);
                }
            }
        }
        public int CaptionerId
        {
            get
            {
                return _captionerId;
            }
            set
            {
                if (_captionerId != value)
                {
                    var oldValue = CaptionerId;
                    _captionerId = value;
                    OnPropertyChanged(nameof(CaptionerId), oldValue, CaptionerId);
                }
            }
        }
        public int LineId
        {
            get
            {
                return _lineId;
            }
            set
            {
                if (_lineId != value)
                {
                    var oldValue = LineId;
                    _lineId = value;
                    OnPropertyChanged(nameof(LineId), oldValue, LineId);
                }
            }
        }
        public int SpeakerId
        {
            get
            {
                return _speakerId;
            }
            set
            {
                if (_speakerId != value)
                {
                    var oldValue = SpeakerId;
                    _speakerId = value;
                    OnPropertyChanged(nameof(SpeakerId), oldValue, SpeakerId);
                }
            }
        }
        /// <summary>
        /// Both time values are plain longs with no unit or range check here, so zero or negative
        /// values are stored as given.
        /// </summary>
        public long ChangeTimestamp
        {
            get
            {
                return _changeTimestamp;
            }
            set
            {
                if (_changeTimestamp != value)
                {
                    var oldValue = ChangeTimestamp;
                    _changeTimestamp = value;
                    OnPropertyChanged(nameof(ChangeTimestamp), oldValue, ChangeTimestamp);
                }
            }
        }
        public long Start
        {
            get
            {
                return _start;
            }
            set
            {
                if (_start != value)
                {
                    var oldValue = Start;
                    _start = value;
                    OnPropertyChanged(nameof(Start), oldValue, Start);
                }
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Ordinal comparison, so a change in letter case alone still notifies, while null
                // over null does not.
                if (!string.Equals(_text, value, StringComparison.Ordinal))
                {
                    var oldValue = Text;
                    _text = value;
                    OnPropertyChanged(nameof(Text), oldValue, Text);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                if (_isDeleted != value)
                {
                    var oldValue = IsDeleted;
                    _isDeleted = value;
                    OnPropertyChanged(nameof(IsDeleted), oldValue, IsDeleted);
                }
            }
        }
    }
}
