/*
 * Holds the add-abbreviation form state: a name-sorted list of available lists, the chosen list
 * name, and the abbreviation and full text being typed. FromDomainModel reads the application's
 * list collection once and keeps a reference to it, which the controller later searches by
 * ActiveListItem.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.List.AddAbbreviation.Validators;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Views.List.AddAbbreviation
{
    [Validator(typeof(AddAbbreviationMainModelValidator))]
    internal class AddAbbreviationMainModel
        : ModelBase
    {
        public string ActiveListItem { get; set; }
        public List<AddAbbreviationListModel> ListItems { get; set; }
        private string abbreviation, fullText;
        public string Abbreviation { get => abbreviation; set => SetProperty(ref abbreviation, value); }
        public string FullText { get => fullText; set => SetProperty(ref fullText, value); }

        internal ListCollectionDomainModel CollectionDomainModel;
        internal ListDomainModel DomainModel;

        internal static AddAbbreviationMainModel FromDomainModel()
        {
            var collectionDomainModel = ApplicationContext.Instance.Model.Lists;
            // Because ListItems is sorted by Name, its order can differ from the collection's own
            // order. ActiveListItem is not set here, so it stays null until something assigns it.
            var result = new AddAbbreviationMainModel() {
                ListItems = (from x in collectionDomainModel.Items
                             orderby x.Name
                             select AddAbbreviationListModel.FromDomainModel(x)).ToList()
            };

            result.CollectionDomainModel = collectionDomainModel;
            result.DomainModel = collectionDomainModel.ActiveList;

            return result;
        }
    }
}
