/*
 * Carries a SetupNavigationKeyboardModel as an event's typed payload and hands it straight to
 * TypedEventArgs.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Setup.Navigation.EventArgs
{
    internal class SetupNavigationKeyboardModelEventArgs : TypedEventArgs<SetupNavigationKeyboardModel>
    {
        internal SetupNavigationKeyboardModelEventArgs(SetupNavigationKeyboardModel model)
               : base(model)
        {
        }
    }
}
