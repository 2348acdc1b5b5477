/*
 * Validates the captioner model in setup navigation. Name must be non-empty and must pass
 * CollectionDomainModel.IsUnique for the model's DomainModel, with each failure message read from
 * the SetupNavigationView resources.
 */
using FluentValidation;
using System.ComponentModel;
#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation.Validators
{
    internal class SetupNavigationCaptionerModelValidator : AbstractValidator<SetupNavigationCaptionerModel>
    {
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(SetupNavigationView));
        public SetupNavigationCaptionerModelValidator()
        {
            RuleFor(x => x.Name)
                .NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator")!)
                .Must((model, name) =>
                                    model.CollectionDomainModel.IsUnique(model.DomainModel, name))
                .WithMessage(rm.GetString("CaptionerAlreadyExists")!);
        }
    }
}
