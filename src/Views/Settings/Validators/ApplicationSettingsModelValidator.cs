/*
 * Validates ApplicationSettingsModel. It declares no rules, so FluentValidation reports every
 * instance it checks as valid.
 */
using FluentValidation;

namespace BeltaFen.Desktop.Views.Settings.Validators
{
#nullable enable
    using System.ComponentModel;

    internal class ApplicationSettingsModelValidator : AbstractValidator<ApplicationSettingsModel>
    {
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(SettingsView));
        public ApplicationSettingsModelValidator()
        {
        }
    }
}
