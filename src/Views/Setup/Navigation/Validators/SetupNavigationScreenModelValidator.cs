/*
 * Validates a screen model. FriendlyDeviceName and MonitorType must both be non-empty, and each
 * failure gets its own message from the SetupNavigationView resources; if MonitorType is a value
 * type, its default value also fails NotEmpty.
 */
using FluentValidation;
using System.ComponentModel;
#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation.Validators
{
    internal class SetupNavigationScreenModelValidator : AbstractValidator<SetupNavigationScreenModel>
    {
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(SetupNavigationView));
        public SetupNavigationScreenModelValidator()
        {
            RuleFor(x => x.FriendlyDeviceName)
                .NotEmpty().WithMessage(rm.GetString("FriendlyDeviceNameNotBeEmptyValidator")!);

            RuleFor(x => x.MonitorType)
               .NotEmpty().WithMessage(rm.GetString("MonitorTypeMustNotBeEmptyValidator")!);
        }
    }
}
