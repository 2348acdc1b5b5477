/*
 * Event data carrying one ListDomainModel, used by the navigation view's add and remove events.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.List.Navigation.EventArgs
{
    internal class ListDomainModelEventArgs : TypedEventArgs<ListDomainModel>
    {
        internal ListDomainModelEventArgs(ListDomainModel model) : base(model) { }
    }
}
