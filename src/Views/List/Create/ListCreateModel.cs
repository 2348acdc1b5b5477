/*
 * Backs the list-creation form: Name is bound to its text box, while the list collection and an
 * optional domain model feed the validator's uniqueness check. The constructor takes the
 * collection from the application context, so each new model checks names against the
 * application's lists. All three setters raise change notification with old and new values only on
 * a real change. Name compares ordinally, the other two with object.Equals.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.List.Create
{
    [Validator(typeof(ListCreateModelValidator))]
    internal class ListCreateModel : ModelBase
    {
        #region Fields

        private string name;
        /// <summary>
        /// Passed to IsUnique along with Name; it is set only through DomainModel.
        /// </summary>
        private ListDomainModel domainModel;
        /// <summary>
        /// The collection the new name must be unique within; filled by the constructor.
        /// </summary>
        private ListCollectionDomainModel collectionDomainModel;

        #endregion


        #region Binded Properties

        public string Name
        {
            get => this.name;
            set
            {
                // Ordinal, so a case-only edit such as "list" to "List" still notifies.
                if (!string.Equals(this.name, value, System.StringComparison.Ordinal))
                {
                    object oldValue = this.Name;
                    this.name = value;
                    object newValue = this.Name;

                    this.OnPropertyChanged(nameof(this.Name), oldValue, newValue);
                }
            }
        }


        internal ListDomainModel DomainModel
        {
            get => this.domainModel;
            set
            {
                // object.Equals treats two nulls as equal and reports null against an instance as
                // a change, so reassigning the same instance raises nothing.
                if (!object.Equals(this.domainModel, value))
                {
                    object oldValue = this.DomainModel;
                    this.domainModel = value;
                    object newValue = this.DomainModel;

                    this.OnPropertyChanged(nameof(this.DomainModel), oldValue, newValue);
                }
            }
        }

        internal ListCollectionDomainModel CollectionDomainModel
        {
            get => this.collectionDomainModel;
            set
            {
                if (!object.Equals(this.collectionDomainModel, value))
                {
                    object oldValue = this.CollectionDomainModel;
                    this.collectionDomainModel = value;
                    object newValue = this.CollectionDomainModel;

                    this.OnPropertyChanged(nameof(this.CollectionDomainModel), oldValue, newValue);
                }
            }
        }


        #endregion


        public ListCreateModel()
        {
            // Going through the property raises one change from null to the collection, unless
            // Lists is itself null.
            this.CollectionDomainModel = ApplicationContext.Instance.Model.Lists;
        }
    }
}
