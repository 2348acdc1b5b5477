/*
 * Carries a SetupNavigationScreenStatusModel as an event's typed payload and passes it straight to
 * the TypedEventArgs base.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Setup.Navigation.EventArgs
{
    internal class SetupNavigationScreenStatusModelEventArgs : TypedEventArgs<SetupNavigationScreenStatusModel>
    {
        internal SetupNavigationScreenStatusModelEventArgs(SetupNavigationScreenStatusModel data)
               : base(data)
        {
        }
    }
}
