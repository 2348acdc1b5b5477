/*
 * Carries a SetupNavigationFormModel as an event's typed payload and hands it directly to
 * TypedEventArgs.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Setup.Navigation.EventArgs
{
    internal class SetupNavigationViewEventArgs : TypedEventArgs<SetupNavigationFormModel>
    {
        internal SetupNavigationViewEventArgs(SetupNavigationFormModel data)
               : base(data)
        {
        }
    }
}
