/*
 * Named speaker record whose setters all skip an equal value and otherwise report the previous and
 * current value.
 */
using System.Drawing;

namespace BeltaFen.Desktop.Models
{
    internal class SpeakerDomainModel : NamedDomainModel
    {
        private int id;
        public int Id
        {
            get { return this.id; }
            set
            {
                if (this.id == value)
                    return;

                var previous = this.Id;
                this.id = value;
                var current = this.Id;

                this.OnPropertyChanged(nameof(this.Id), previous, current);
            }
        }
        private int? ordinal;
        public int? Ordinal
        {
            get { return this.ordinal; }
            set
            {
                // Lifted == treats two nulls as equal but null and 0 as different, so changing 0
                // to null is reported.
                if (this.ordinal == value)
                    return;

                var previous = this.Ordinal;
                this.ordinal = value;
                var current = this.Ordinal;

                this.OnPropertyChanged(nameof(this.Ordinal), previous, current);
            }
        }
        /// <summary>
        /// Starts as Color.Black. Color's == also compares whether a color is named, so
        /// Color.FromArgb(0, 0, 0) differs from Color.Black and counts as a change.
        /// </summary>
        private Color color = Color.Black;
        public Color Color
        {
            get { return this.color; }
            set
            {
                if (this.color == value)
                    return;

                var previous = this.Color;
                this.color = value;
                var current = this.Color;

                this.OnPropertyChanged(nameof(this.Color), previous, current);
            }
        }

        /// <summary>
        /// There is no default: Captioners stays null until assigned, unlike the collections other
        /// models create in their constructors.
        /// </summary>
        private CaptionerCollectionDomainModel captioners;
        public CaptionerCollectionDomainModel Captioners
        {
            get { return this.captioners; }
            set
            {
                if (object.Equals(this.captioners, value))
                    return;

                var previous = this.Captioners;
                this.captioners = value;
                var current = this.Captioners;

                this.OnPropertyChanged(nameof(this.Captioners), previous, current);
            }
        }

        public SpeakerDomainModel() : base() { }
    }
}
