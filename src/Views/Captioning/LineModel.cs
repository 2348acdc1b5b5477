using System;

namespace BeltaFen.Desktop.Views.Captioning
{
    /// <summary>
    /// Represents captioned line.
    /// </summary>
    internal class LineModel : ModelBase
    {
        private int lineId;
        private int speakerId;
        private string? text;

        /// <summary>
        /// Initializes a new instance of the <see cref="LineModel"/> class.
        /// </summary>
        public LineModel()
        {
        }

        /// <summary>
        /// Gets or sets the line ID.
        /// </summary>
        public int LineId
        {
            get => lineId;
            set
            {
                if (lineId == value) return;
                var previousLineId = LineId;
                lineId = value;
                var currentLineId = LineId;
                OnPropertyChanged(nameof(LineId), previousLineId, currentLineId);
            }
        }

        /// <summary>
        /// Gets or sets the line speaker ID.
        /// </summary>
        public int SpeakerId
        {
            get => speakerId;
            set
            {
                if (speakerId == value) return;
                var previousSpeakerId = SpeakerId;
                speakerId = value;
                var currentSpeakerId = SpeakerId;
                OnPropertyChanged(nameof(SpeakerId), previousSpeakerId, currentSpeakerId);
            }
        }

        /// <summary>
        /// Gets or sets the text of the line.
        /// </summary>
        public string Text
        {
            // Until a value is set this returns null, even though the type is declared
            // non-nullable; the first += in the view therefore begins from null.
            get => text!;
            set
            {
                // An ordinal comparison means a change that only differs in case or culture-equal
                // characters still notifies.
                if (string.Equals(text, value, StringComparison.Ordinal)) return;

                var previousText = Text;
                text = value;
                var currentText = Text;
                OnPropertyChanged(nameof(Text), previousText, currentText);
            }
        }
    }
}
