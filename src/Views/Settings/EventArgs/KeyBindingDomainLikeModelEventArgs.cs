/*
 * Wraps a KeyBindingDomainLikeModel as the typed payload of an event.
 */
using BeltaFen.Desktop.EventArgs;

namespace BeltaFen.Desktop.Views.Settings.EventArgs
{
    internal class KeyBindingDomainLikeModelEventArgs : TypedEventArgs<KeyBindingDomainLikeModel>
    {
        internal KeyBindingDomainLikeModelEventArgs(KeyBindingDomainLikeModel model) :
            base(model)
        {
        }
    }
}
