/*
 * Validates SessionSettingsModel. It declares no rules, so every instance passes.
 */
using FluentValidation;

namespace BeltaFen.Desktop.Views.Settings.Validators
{

#nullable enable
    internal class SessionSettingsModelValidator : AbstractValidator<SessionSettingsModel>
    {
        public SessionSettingsModelValidator()
        {
        }
    }
}
