/*
 * Carries a SettingsModel as the typed payload of an event.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Settings.EventArgs
{

    internal class SettingsModelEventArgs : TypedEventArgs<SettingsModel>
    {
        internal SettingsModelEventArgs(SettingsModel model) : base(model)
        {
        }
    }
}
