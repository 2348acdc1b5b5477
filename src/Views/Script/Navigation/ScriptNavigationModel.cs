/*
 * Holds the script list shown in navigation and a ShowInstructions flag derived from it.
 * FromDomainModel copies each script's Id and Name from the shared domain collection, sorted by
 * name, into an ObservableCollection. The Items setter announces ShowInstructions as well as
 * Items, because the flag depends on which collection is assigned.
 */
using BeltaFen.Desktop.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.Script.Navigation
{
    internal class ScriptNavigationModel : ModelBase
    {
        private ObservableCollection<ScriptNavigationItemModel> itemsField;

        public ObservableCollection<ScriptNavigationItemModel> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                if ((object.Equals(this.itemsField, value)))
                {
                    return;
                }
                // Both ShowInstructions values are read around the assignment, because the
                // property is computed from Items rather than stored.
                object oldShowInstructions, newShowInstructions;
                object oldItems = this.Items;
                oldShowInstructions = this.ShowInstructions;
                this.itemsField = value;
                newShowInstructions = this.ShowInstructions;
                this.OnPropertyChanged(nameof(ShowInstructions), oldShowInstructions, newShowInstructions);
                this.OnPropertyChanged(nameof(Items), oldItems, this.Items);
            }
        }

        /// <summary>
        /// True only for a list that exists and is empty. A null Items gives false, so no
        /// instructions appear before a list is set.
        /// </summary>
        public bool ShowInstructions => this.Items != null && this.Items.Count == 0;

        public ScriptNavigationModel(IEnumerable<ScriptNavigationItemModel> items)
        {
            this.Items = new ObservableCollection<ScriptNavigationItemModel>(items);
        }

        internal static ScriptNavigationModel FromDomainModel()
        {
            ScriptCollectionDomainModel domainModel = ApplicationContext.Instance.Model.Scripts;
            // This query runs lazily. It is enumerated once, when the constructor copies it into
            // the ObservableCollection.
            IEnumerable<ScriptNavigationItemModel> items = domainModel.Items.OrderBy(x => x.Name).Select(x => new ScriptNavigationItemModel
            {
                Id = x.Id,
                Name = x.Name
            });

            return new ScriptNavigationModel(items);
        }
    }
}
