/*
 * Carries a PresetModel as the payload when the list view switches the active preset.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.List.Main.EventArgs
{
    internal class PresetModelEventArgs
        : TypedEventArgs<PresetModel>
    {
        internal PresetModelEventArgs(PresetModel model)
            : base(model)
        {
        }
    }
}
