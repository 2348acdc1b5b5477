/*
 * Holds a notification text and raises a change event carrying the old and new values only when
 * the text actually changes.
 */
namespace BeltaFen.Desktop.Models
{
    using System;
    using System.Diagnostics;

    internal class NotificationDomainModel : NamedDomainModel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _notification;

        public string Notification
        {
            get => this._notification;
            set
            {
                // The comparison is ordinal, so a change in case alone, such as "Hi" to "hi",
                // still raises the event, while setting null over null does not.
                if (string.Equals(this._notification, value, StringComparison.Ordinal)) return;
                // Reads old and new values through the getter.
                var oldValue = this.Notification;
                this._notification = value;
                var newValue = this.Notification;
                // ReSharper disable once ExplicitCallerInfoArgument
                this.OnPropertyChanged(nameof(Notification), oldValue, newValue);
            }
        }
    }
}
