/*
 * Validates KeyBindingModel. It declares no rules, so every instance passes.
 */
using FluentValidation;

namespace BeltaFen.Desktop.Views.Settings.Validators
{

#nullable enable
    internal class KeyBindingModelValidator : AbstractValidator<KeyBindingModel>
    {
        public KeyBindingModelValidator()
        {
        }
    }
}
