/*
 * Validator for list models; it defines no rules, so every list model passes.
 */
namespace BeltaFen.Desktop.Views.List.AddAbbreviation.Validators
{
    using FluentValidation;

    internal class AddAbbreviationListModelValidator : AbstractValidator<AddAbbreviationListModel>
    {
        public AddAbbreviationListModelValidator()
        {
        }
    }
}
