using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BeltaFen.Desktop
{
    #region ObservableModel

    /// <summary>
    /// Base for models that raise change notifications carrying both the old and new values.
    /// </summary>
    internal class ObservableModel : INotifyPropertyChanged
    {
        #region events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region event methods

        /// <summary>
        /// Callers pass the before and after values themselves, and no equality check is made, so
        /// the event fires even when nothing changed.
        /// </summary>
        public void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Raise event
            PropertyChanged?.Invoke(this, new EventArgs.ExtendedPropertyChangedEventArgs(propertyName, before, after));
        }

        /// <summary>
        /// Stores a different value and raises the change with the old and new values; true when
        /// the value changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;

            var oldValue = field;
            field = value;
            OnPropertyChanged(propertyName, oldValue, value);
            return true;
        }

        #endregion
    }

    #endregion
}
