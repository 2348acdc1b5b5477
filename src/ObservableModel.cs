using System.ComponentModel;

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

        #endregion
    }

    #endregion
}
