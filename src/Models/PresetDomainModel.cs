/*
 * Named preset holding its own abbreviation collection. It starts named "Default" with an empty
 * set.
 */
using Newtonsoft.Json;

namespace BeltaFen.Desktop.Models
{
    internal class PresetDomainModel : NamedDomainModel
    {
        /// <summary>
        /// SubListDomainModel uses this name for the preset it creates and makes active.
        /// </summary>
        internal const string DEFAULT_PRESET_NAME = "Default";

        private AbbreviationCollectionDomainModel abbreviations;
        /// <summary>
        /// JsonProperty marks it for serialization. The setter skips an equal collection and
        /// otherwise reports the swap.
        /// </summary>
        [JsonProperty]
        public AbbreviationCollectionDomainModel Abbreviations
        {
            get { return this.abbreviations; }
            set
            {
                if (object.Equals(this.abbreviations, value))
                    return;

                var previous = this.Abbreviations;
                this.abbreviations = value;
                var current = this.Abbreviations;

                this.OnPropertyChanged(nameof(this.Abbreviations), previous, current);
            }
        }

        public PresetDomainModel() : base()
        {
            this.Name = DEFAULT_PRESET_NAME;
            this.Abbreviations = new AbbreviationCollectionDomainModel();
        }
    }
}
