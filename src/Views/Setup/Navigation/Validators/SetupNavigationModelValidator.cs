/*
 * Declares a validator for the navigation model with no rules, so every instance passes.
 */
using FluentValidation;
#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation.Validators
{
    internal class SetupNavigationModelValidator : AbstractValidator<SetupNavigationModel>
    {
        public SetupNavigationModelValidator()
        {
        }
    }
}
