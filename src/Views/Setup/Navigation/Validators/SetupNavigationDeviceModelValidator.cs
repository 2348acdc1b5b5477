/*
 * Validates a keyboard model. Name and Code must both be non-empty; because they are separate
 * rules, both can fail at once, each with its own message from the SetupNavigationView resources.
 */
using FluentValidation;
using System.ComponentModel;

namespace BeltaFen.Desktop.Views.Setup.Navigation.Validators
{
    internal class SetupNavigationDeviceModelValidator : AbstractValidator<SetupNavigationKeyboardModel>
    {
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(SetupNavigationView));
        public SetupNavigationDeviceModelValidator()
        {
            RuleFor(x => x.Name)
                .NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator")!);

            RuleFor(x => x.Code)
                .NotEmpty().WithMessage(rm.GetString("CodeMustNotBeEmptyValidator1")!);
        }
    }
}
