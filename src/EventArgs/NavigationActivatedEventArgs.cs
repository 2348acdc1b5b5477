/*
 * Carries a System.Type, given as a controller type, as event data.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class NavigationActivatedEventArgs : TypedEventArgs<Type>
    {
        internal NavigationActivatedEventArgs(Type controllerType) : base(controllerType)
        {
        }
    }
}
