/*
 * Wraps one list for display in the add-abbreviation view, copying only its Name from the domain
 * model; validation rules come from the attached validator.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.List.AddAbbreviation.Validators;
using System.Collections.Generic;

namespace BeltaFen.Desktop.Views.List.AddAbbreviation
{
    [Validator(typeof(AddAbbreviationListModelValidator))]
    internal class AddAbbreviationListModel
        : ModelBase
    {
        public string Name { get; set; }

        internal static AddAbbreviationListModel FromDomainModel(ListDomainModel domainModel)
        {
            var result = new AddAbbreviationListModel() {
                Name = domainModel.Name
            };

            return result;
        }
    }
}
