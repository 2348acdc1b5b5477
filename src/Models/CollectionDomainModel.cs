using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Newtonsoft.Json;

namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// Named items keyed by Name. CollectionChanged follows the current Items, also after Items is
    /// replaced (the replacement itself raises nothing, so a model being loaded saves nothing);
    /// every change of the items, and every change of one of them, also raises Changed.
    /// </summary>
    internal class CollectionDomainModel<T> : DomainModelBase where T : NamedDomainModel
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private ObservableCollection<T> items;
        /// <summary>
        /// A loaded file replaces the items, so defaults made by a constructor are not kept twice.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public ObservableCollection<T> Items
        {
            get { return this.items; }
            set
            {
                if (object.Equals(this.items, value))
                    return;

                var previous = this.Items;
                if (previous != null)
                    previous.CollectionChanged -= this.Items_CollectionChanged;

                this.items = value;
                if (value != null)
                    value.CollectionChanged += this.Items_CollectionChanged;

                this.FollowItems(previous, value);
            }
        }

        /// <summary>
        /// Null for an unknown name.
        /// </summary>
        public T this[string name] => this.Items.FirstOrDefault(x => String.Equals(x.Name, name, StringComparison.Ordinal));

        public CollectionDomainModel()
        {
            this.Items = new ObservableCollection<T>();
        }

        public T Add(T item)
        {
            this.Items.Add(item);
            return item;
        }

        public void Remove(string name)
        {
            var item = this[name];
            if (item != null)
                this.Items.Remove(item);
        }

        /// <summary>
        /// True when no item other than the given one carries the name.
        /// </summary>
        public bool IsUnique(T item, string name)
        {
            return !this.Items.Any(x => !ReferenceEquals(x, item) && String.Equals(x.Name, name, StringComparison.Ordinal));
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.FollowItems(e.OldItems, e.NewItems);
            this.CollectionChanged?.Invoke(this, e);
            this.OnChanged();
        }

        private void FollowItems(IEnumerable before, IEnumerable after)
        {
            foreach (var item in before ?? new object[0])
                this.Follow(item, null);
            foreach (var item in after ?? new object[0])
                this.Follow(null, item);
        }
    }
}
