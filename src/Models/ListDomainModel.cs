/*
 * Named list that owns one sub-list per known SubListType and tracks which one is active. The
 * active sub-list is never stored; it is found by looking up the active type's name in SubLists.
 * For that reason, both setters that can change it report ActiveSubList before their own property.
 * Changes inside SubLists are re-raised as this list's own change.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System;
using System.Linq;

namespace BeltaFen.Desktop.Models
{
    internal class ListDomainModel : NamedDomainModel
    {
        private SubListType activeSubListType;
        [JsonProperty]
        public SubListType ActiveSubListType
        {
            get { return this.activeSubListType; }
            set
            {
                if (this.activeSubListType == value)
                    return;

                var previous = this.ActiveSubListType;
                var previousSubList = this.ActiveSubList;
                this.activeSubListType = value;
                var current = this.ActiveSubListType;
                var currentSubList = this.ActiveSubList;

                // Both values were captured around the assignment, so a listener sees the sub-list
                // swap before the type change.
                this.OnPropertyChanged(nameof(this.ActiveSubList), previousSubList, currentSubList);
                this.OnPropertyChanged(nameof(this.ActiveSubListType), previous, current);
            }
        }
        private SubListCollectionDomainModel subLists;
        [JsonProperty]
        public SubListCollectionDomainModel SubLists
        {
            get { return this.subLists; }
            set
            {
                if (object.Equals(this.subLists, value))
                    return;

                var previous = this.SubLists;
                var previousSubList = this.ActiveSubList;
                this.subLists = value;
                var current = this.SubLists;
                var currentSubList = this.ActiveSubList;

                this.OnPropertyChanged(nameof(this.ActiveSubList), previousSubList, currentSubList);
                this.OnPropertyChanged(nameof(this.SubLists), previous, current);
            }
        }

        /// <summary>
        /// Unknown maps to null. Any other type is found by its enum name, which matches the Name
        /// that SubListDomainModel stores for that type.
        /// </summary>
        internal SubListDomainModel ActiveSubList => this.ActiveSubListType == SubListType.Unknown ? null : this.SubLists[this.ActiveSubListType.ToString()];

        public ListDomainModel(string name) : base()
        {
            this.Name = name;
            this.SubLists = new SubListCollectionDomainModel();
            // Count() forces the lazy Select to run; without it, no sub-list would be added.
            // Unknown is skipped, and each remaining enum value yields one sub-list.
            Enum.GetValues(typeof(SubListType))
                .Cast<SubListType>()
                .Where(x => x != SubListType.Unknown)
                .Select(subListType => this.SubLists.Add(new SubListDomainModel(subListType))).Count();

            this.SubLists.Changed += this.SubLists_Changed;
            // Set last, after the sub-lists exist, so the ShortForms lookup finds one.
            this.ActiveSubListType = SubListType.ShortForms;
        }

        private void SubLists_Changed(object sender, System.EventArgs e)
        {
            this.OnChanged();
        }
    }
}
