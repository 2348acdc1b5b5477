/*
 * Empty template model linked through the Validator attribute to a rule set with no rules, so it
 * always validates.
 */
using FluentValidation;
using FluentValidation.Attributes;

namespace BeltaFen.Desktop.Views._Template
{
    [Validator(typeof(_TemplateModelValidator))]

    internal class _TemplateModel : ModelBase
    {
    }

    internal class _TemplateModelValidator : AbstractValidator<_TemplateModel>
    {
    }
}
