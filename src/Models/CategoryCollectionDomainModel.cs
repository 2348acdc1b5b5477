/*
 * Category collection that remembers the active category by its name.
 */
using System.Diagnostics.CodeAnalysis;

namespace BeltaFen.Desktop.Models
{
    internal class CategoryCollectionDomainModel : CollectionDomainModel<CategoryDomainModel>
    {
        public string ActiveCategoryName;
        internal CategoryDomainModel ActiveCategory
        {
            get
            {
                // The category is looked up through the collection's name indexer on every read.
                // ActiveCategoryName is a plain field, so assigning it raises no change.
                return this[ActiveCategoryName];
            }
        }

        public CategoryCollectionDomainModel() : base()
        {
        }
    }
}
