/*
 * Accepts Name only when it is non-empty and the model's collection reports it unique for the
 * model's DomainModel.
 */
using System.Collections.Generic;
using FluentValidation;

namespace BeltaFen.Desktop.Views.List.AddPreset
{
    internal class ListAddPresetModelValidator : AbstractValidator<ListAddPresetModel>
    {
        public ListAddPresetModelValidator()
        {
            this.RuleFor(x => x.Name).NotEmpty().Must(this.UniquePresetNamePredicate);
        }


        bool UniquePresetNamePredicate(ListAddPresetModel model, string name)
        {
            // CollectionDomainModel must be set before validation runs, or this call throws.
            return model.CollectionDomainModel.IsUnique(model.DomainModel, name);
        }
    }
}
