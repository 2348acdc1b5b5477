/*
 * Holds the state of one caption area: a speaker id, an active line id, an active position and a
 * list of line models. Each setter returns early when the new value equals the stored one.
 * Otherwise it stores the value and calls OnPropertyChanged with the property name and the old and
 * new values.
 */
using System.Collections.Generic;

namespace BeltaFen.Desktop.Views.Captioning
{
    /// <summary>
    /// Represents an area in an event.
    /// </summary>
    internal class AreaViewModel : ModelBase
    {
        private int speakerId;
        private int activeLineId;
        private int activePosition;
        /// <summary>
        /// Set to an empty list by the constructor, so it is non-null unless a caller assigns null.
        /// </summary>
        private List<LineModel> lines;

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaViewModel"/> class.
        /// </summary>
        public AreaViewModel()
        {
            // Goes through the setter. The field starts null, so this raises a Lines change whose
            // previous value is null.
            Lines = new List<LineModel>();
        }

        /// <summary>
        /// Gets or sets SpeakerId.
        /// </summary>
        public int SpeakerId
        {
            get => speakerId;
            set
            {
                if (speakerId == value) return;
                // The old value is read before the store so that the notification can carry both
                // values.
                var previousSpeakerId = SpeakerId;
                speakerId = value;
                var currentSpeakerId = SpeakerId;
                OnPropertyChanged(nameof(SpeakerId), previousSpeakerId, currentSpeakerId);
            }
        }

        /// <summary>
        /// Gets or sets ActiveLineId.
        /// </summary>
        public int ActiveLineId
        {
            get => activeLineId;
            set
            {
                if (activeLineId == value) return;
                var previousActiveLineId = ActiveLineId;
                activeLineId = value;
                var currentActiveLineId = ActiveLineId;
                OnPropertyChanged(nameof(ActiveLineId), previousActiveLineId, currentActiveLineId);
            }
        }

        /// <summary>
        /// Gets or sets ActivePosition.
        /// </summary>
        public int ActivePosition
        {
            get => activePosition;
            set
            {
                if (activePosition == value) return;
                var previousActivePosition = ActivePosition;
                activePosition = value;
                var currentActivePosition = ActivePosition;
                OnPropertyChanged(nameof(ActivePosition), previousActivePosition, currentActivePosition);
            }
        }

        /// <summary>
        /// Gets or sets Lines.
        /// </summary>
        public List<LineModel> Lines
        {
            get => lines;
            set
            {
                // On a List, object.Equals compares references. Adding items to the same list
                // raises nothing, while a different list with equal contents still counts as a
                // change.
                if (object.Equals(lines, value)) return;
                var previousLines = Lines;
                lines = value;
                var currentLines = Lines;
                OnPropertyChanged(nameof(Lines), previousLines, currentLines);
            }
        }
    }
}
