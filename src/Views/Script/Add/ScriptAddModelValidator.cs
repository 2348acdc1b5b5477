/*
 * Rejects a null or empty Name. The error message is read from ScriptAddView's resources.
 */
using FluentValidation;
using System.ComponentModel;

namespace BeltaFen.Desktop.Views.Script.Add
{
    internal class ScriptAddModelValidator : AbstractValidator<ScriptAddModel>
    {
        private ComponentResourceManager rm;

        public ScriptAddModelValidator()
        {
            rm = new(typeof(ScriptAddView));

            RuleFor(x => x.Name).NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator")!);
        }
    }
}
