/*
 * Pairs an abbreviation with its full text. Abbreviation stores nothing itself but reads and
 * writes the inherited Name, and both setters notify with old and new values only on a real
 * change.
 */
using System;

namespace BeltaFen.Desktop.Models
{
    class OverrideDomainModel : NamedDomainModel
    {
        private string _fullText;

        public string Abbreviation
        {
            get
            {
                return Name;
            }
            set
            {
                // The comparison is ordinal and case-sensitive, so "ab" to "AB" notifies, while
                // equal text or null over null raises nothing.
                if (!string.Equals(Abbreviation, value, StringComparison.Ordinal))
                {
                    var oldValue = Abbreviation;
                    Name = value;
                    OnPropertyChanged(nameof(Abbreviation), oldValue, Abbreviation);
                }
            }
        }

        public string FullText
        {
            get
            {
                return _fullText;
            }
            set
            {
                if (!string.Equals(_fullText, value, StringComparison.Ordinal))
                {
                    var oldValue = FullText;
                    _fullText = value;
                    OnPropertyChanged(nameof(FullText), oldValue, FullText);
                }
            }
        }
    }
}
