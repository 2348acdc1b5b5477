/*
 * Validates a screen status model. MonitorTypeString must not be null; unlike NotEmpty, NotNull
 * lets an empty string pass, and the monitor-type message is reused.
 */
using FluentValidation;
using System.ComponentModel;
#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation.Validators
{
    internal class SetupNavigationScreenStatusModelValidator : AbstractValidator<SetupNavigationScreenStatusModel>
    {
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(SetupNavigationView));
        public SetupNavigationScreenStatusModelValidator()
        {
            RuleFor(x => x.MonitorTypeString)
               .NotNull().WithMessage(rm.GetString("MonitorTypeMustNotBeEmptyValidator")!);
        }
    }
}
