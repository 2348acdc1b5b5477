/*
 * Sub-list whose type is stored as the enum name in Name, along with its own presets and the name
 * of the active preset. A new sub-list starts with one default preset already active. Any later
 * change to its presets triggers a save of the application's model.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System;
using System.Collections.Specialized;

namespace BeltaFen.Desktop.Models
{
    internal class SubListDomainModel : NamedDomainModel
    {
        [JsonIgnore]
        public SubListType Type
        {
            get
            {
                // Recomputed from Name on every read. A null Name gives Unknown, and a name that
                // is not a member of SubListType makes Enum.Parse throw.
                return this.Name == null ? SubListType.Unknown : (SubListType)Enum.Parse(typeof(SubListType), this.Name);
            }
            set
            {
                if (this.Type == value)
                    return;

                var previous = Type;
                // Goes through the Name setter, so Name's notification precedes Type's.
                this.Name = value.ToString();
                var current = Type;

                OnPropertyChanged(nameof(Type), previous, current);
            }
        }
        private string activePresetName;
        public string ActivePresetName
        {
            get { return this.activePresetName; }
            set
            {
                if (String.Equals(this.activePresetName, value, StringComparison.Ordinal))
                    return;

                var previous = this.ActivePresetName;
                this.activePresetName = value;
                var current = this.ActivePresetName;

                this.OnPropertyChanged(nameof(this.ActivePresetName), previous, current);
            }
        }
        private PresetCollectionDomainModel presets;
        public PresetCollectionDomainModel Presets
        {
            get { return this.presets; }
            set
            {
                if (object.Equals(this.presets, value))
                    return;

                var previous = this.Presets;
                this.presets = value;
                var current = this.Presets;

                this.OnPropertyChanged(nameof(this.Presets), previous, current);
            }
        }
        public SubListDomainModel(SubListType subListType)
        {
            this.Type = subListType;

            this.Presets = new PresetCollectionDomainModel();
            var defaultPreset = this.Presets.Add(new PresetDomainModel() { Name = PresetDomainModel.DEFAULT_PRESET_NAME });
            // ActivePresetName takes the added preset's name, "Default".
            this.ActivePresetName = defaultPreset.Name;

            // Subscribed only after the default preset is added, so building a sub-list does not
            // itself trigger a save.
            this.Presets.CollectionChanged += this.Presets_CollectionChanged;
        }

        private void Presets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ApplicationContext.Instance.Model.Save();
        }
    }
}
