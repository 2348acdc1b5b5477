/*
 * Carries a PresetDomainModel as the payload when the list view asks to add or remove a preset.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.List.Main.EventArgs
{
    internal class PresetDomainModelEventArgs
        : TypedEventArgs<PresetDomainModel>
    {
        internal PresetDomainModelEventArgs(PresetDomainModel model)
            : base(model)
        {
        }
    }
}
