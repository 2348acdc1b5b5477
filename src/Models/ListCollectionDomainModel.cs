/*
 * Collection of lists that persists which list is active by its name.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;

namespace BeltaFen.Desktop.Models
{
    internal class ListCollectionDomainModel : CollectionDomainModel<ListDomainModel>
    {
        [JsonProperty]
        public string ActiveListName;

        /// <summary>
        /// Kept out of JSON because it is rebuilt from ActiveListName through the name indexer on
        /// every read.
        /// </summary>
        [JsonIgnore]
        internal ListDomainModel ActiveList => this[this.ActiveListName];

        public ListCollectionDomainModel() : base()
        {
        }
    }
}
