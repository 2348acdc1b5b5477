/*
 * Holds the speaker list for the navigation view and a flag, derived from it, that turns on
 * instructions when the list is empty.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Speaker.Navigation
{
    internal class SpeakerNavigationModel : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObservableCollection<SpeakerNavigationItemModel> items;

        public ObservableCollection<SpeakerNavigationItemModel> Items
        {
            get => items;
            set
            {
                // ObservableCollection compares by reference, so assigning the same instance
                // raises no notifications.
                if (object.Equals(this.items, value))
                {
                    return;
                }

                var originalValue = this.Items;
                // ShowInstructions is computed from Items, so its old value has to be read before
                // the swap.
                var originalValueShowInstructions = this.ShowInstructions;

                this.items = value;

                var updatedValueShowInstructions = this.ShowInstructions;
                this.OnPropertyChanged(nameof(ShowInstructions), originalValueShowInstructions, updatedValueShowInstructions);

                var updatedValue = this.Items;
                this.OnPropertyChanged(nameof(Items), originalValue, updatedValue);
            }
        }
        public bool ShowInstructions
        {
            // True only for an existing, empty list; a null list gives false.
            get => this.Items != null && this.Items.Count == 0;
        }

        public SpeakerNavigationModel(System.Collections.Generic.IEnumerable<SpeakerNavigationItemModel> items)
        {
            this.Items = new ObservableCollection<SpeakerNavigationItemModel>(items);
        }

        /// <summary>
        /// Leaves out speakers without an Ordinal and sorts the rest by name: A (none), C (2), B
        /// (1) becomes B, C. The query runs once, when the constructor copies it into the
        /// collection.
        /// </summary>
        internal static SpeakerNavigationModel FromDomainModel()
        {
            var speakers = ApplicationContext.Instance.Session.Speakers;
            var items =
                speakers.Items
                    .Where(x => x.Ordinal.HasValue)
                    .OrderBy(x => x.Name)
                    .Select(x => new SpeakerNavigationItemModel() { Name = x.Name }
                );
            return new SpeakerNavigationModel(items);
        }


    }
}
