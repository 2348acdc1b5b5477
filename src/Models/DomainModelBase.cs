using System;

namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Base of the domain models: Changed follows every property change, and also every change of
    /// a part that is a domain model itself, so a change deep in a list bubbles up to the list;
    /// subclasses raise it for changes of their own parts through OnChanged.
    /// </summary>
    internal class DomainModelBase : ObservableModel
    {
        public event EventHandler Changed;

        public DomainModelBase()
        {
            this.PropertyChanged += (sender, e) =>
            {
                var args = (Desktop.EventArgs.ExtendedPropertyChangedEventArgs)e;
                this.Follow(args.ValueBeforeChange, args.ValueAfterChange);
                this.OnChanged();
            };
        }

        protected void OnChanged()
        {
            this.Changed?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// The part before no longer passes its changes on; the part after does.
        /// </summary>
        protected void Follow(object before, object after)
        {
            if (before is DomainModelBase previous)
                previous.Changed -= this.Part_Changed;
            if (after is DomainModelBase current)
                current.Changed += this.Part_Changed;
        }

        private void Part_Changed(object sender, System.EventArgs e)
        {
            this.OnChanged();
        }
    }
}
