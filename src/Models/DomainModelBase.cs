using System;

namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Base of the domain models: Changed follows every property change, and subclasses raise it
    /// for changes of their own parts through OnChanged.
    /// </summary>
    internal class DomainModelBase : ObservableModel
    {
        public event EventHandler Changed;

        public DomainModelBase()
        {
            this.PropertyChanged += (sender, e) => this.OnChanged();
        }

        protected void OnChanged()
        {
            this.Changed?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
