/*
 * Declares a validator for the list model with no rules, so every instance passes.
 */
using FluentValidation;
#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation.Validators
{
    internal class SetupNavigationListModelValidator : AbstractValidator<SetupNavigationListModel>
    {
        public SetupNavigationListModelValidator()
        {
        }
    }
}
