/*
 * Validates the captioner edit model. Name must be non-empty and must pass
 * CollectionDomainModel.IsUnique for the model's DomainModel, and each failure gets its own
 * message from the EditCaptionerView resources.
 */
using FluentValidation;
using System.ComponentModel;
#nullable enable

namespace BeltaFen.Desktop.Views.Setup.EditCaptioner
{
    internal class EditCaptionerModelValidator : AbstractValidator<EditCaptionerModel>
    {
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(EditCaptionerView));
        public EditCaptionerModelValidator()
        {
            RuleFor(x => x.Name)
                .NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator")!)
                .Must((model, name) =>
                                    model.CollectionDomainModel.IsUnique(model.DomainModel, name))
                .WithMessage(rm.GetString("CaptionerAlreadyExists")!);
        }
    }
}
