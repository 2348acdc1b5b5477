/*
 * Projects a sub-list domain model into view form: each domain preset becomes a PresetModel in an
 * observable collection, and the active preset is resolved by name. ActiveFilter starts out null.
 */
using BeltaFen.Desktop.Models;
using System.Collections.ObjectModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.List.Main
{
    internal class SubListModel
    {
        public SubListType Type { get; set; }
        public ObservableCollection<PresetModel> Presets { get; set; }
        public PresetModel ActivePreset { get; set; }
        public string ActiveFilter { get; set; }

        internal static SubListModel FromModel(SubListDomainModel domainModel)
        {
            var result = new SubListModel
            {
                Type = domainModel.Type,
                Presets = new ObservableCollection<PresetModel>(
                    (from preset in domainModel.Presets.Items
                     select PresetModel.FromDomainModel(preset))),
                ActivePreset = null,
                ActiveFilter = null
            };
            // Single throws unless exactly one preset carries the active preset name, so a missing
            // or duplicated name makes construction fail.
            result.ActivePreset = result.Presets.Single(x => x.Name == domainModel.ActivePresetName);

            return result;
        }
    }
}
