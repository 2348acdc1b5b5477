/*
 * Extends PropertyChangedEventArgs with the property's old and new values. Both are typed as
 * object, so handlers must cast them to the property's own type.
 */
using System.ComponentModel;

namespace BeltaFen.Desktop.EventArgs
{
    class ExtendedPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        internal object ValueBeforeChange { get; set; }
        internal object ValueAfterChange { get; set; }
        public ExtendedPropertyChangedEventArgs(string propertyName, object before, object after) : base(propertyName)
        {
            ValueBeforeChange = before;
            ValueAfterChange = after;
        }
    }
}
