/*
 * Validates a SettingsModel by its three sections. Each section must be non-null and is then
 * passed to its own validator. The rule builders that are returned are discarded with _.
 */
using FluentValidation;
using FluentValidation.Results;

namespace BeltaFen.Desktop.Views.Settings.Validators
{
#nullable enable
    internal class SettingsModelValidator : AbstractValidator<SettingsModel>
    {
        public SettingsModelValidator()
        {
            _ = this.RuleFor(x => x.ApplicationSettings).NotNull().SetValidator(new ApplicationSettingsModelValidator());
            _ = this.RuleFor(x => x.KeyBindings).NotNull().SetValidator(new KeyBindingModelValidator());
            _ = this.RuleFor(x => x.SessionSettings).NotNull().SetValidator(new SessionSettingsModelValidator());
        }
    }
}
