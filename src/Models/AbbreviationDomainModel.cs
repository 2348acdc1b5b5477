/*
 * Holds an abbreviation and its full text, storing the abbreviation in the inherited Name. Each
 * setter ignores an ordinal-equal value and otherwise reports the property's previous and current
 * value.
 */
using System;

namespace BeltaFen.Desktop.Models
{
    internal class AbbreviationDomainModel : NamedDomainModel
    {
        public string Abbreviation
        {
            get { return this.Name; }
            set
            {
                // A new value goes through the Name setter first, so two notifications go out:
                // Name, then Abbreviation.
                if (String.Equals(this.Abbreviation, value, StringComparison.Ordinal))
                    return;

                var previous = this.Abbreviation;
                this.Name = value;
                var current = this.Abbreviation;

                this.OnPropertyChanged(nameof(this.Abbreviation), previous, current);
            }
        }

        private string fullText;
        public string FullText
        {
            get { return this.fullText; }
            set
            {
                // The comparison is ordinal, so a change only in letter case still counts as a new
                // value.
                if (String.Equals(this.fullText, value, StringComparison.Ordinal))
                    return;

                var previous = this.FullText;
                this.fullText = value;
                var current = this.FullText;

                this.OnPropertyChanged(nameof(this.FullText), previous, current);
            }
        }

        public AbbreviationDomainModel() : base()
        {
        }
    }
}
