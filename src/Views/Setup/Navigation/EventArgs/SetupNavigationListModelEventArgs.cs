/*
 * Carries a SetupNavigationListModel as an event's typed payload and hands it directly to
 * TypedEventArgs.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Setup.Navigation.EventArgs
{
    internal class SetupNavigationListModelEventArgs : TypedEventArgs<SetupNavigationListModel>
    {
        internal SetupNavigationListModelEventArgs(SetupNavigationListModel data)
               : base(data)
        {
        }
    }
}
