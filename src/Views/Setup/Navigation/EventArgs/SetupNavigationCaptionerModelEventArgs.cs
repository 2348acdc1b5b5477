/*
 * Carries a SetupNavigationCaptionerModel as an event's typed payload and hands it straight to
 * TypedEventArgs.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Setup.Navigation.EventArgs
{
    internal class SetupNavigationCaptionerModelEventArgs : TypedEventArgs<SetupNavigationCaptionerModel>
    {
        internal SetupNavigationCaptionerModelEventArgs(SetupNavigationCaptionerModel model)
               : base(model)
        {
        }
    }
}
