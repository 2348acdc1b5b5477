/*
 * Validator for CategoryModel that declares no rules, so every instance passes.
 */
using FluentValidation;

namespace BeltaFen.Desktop.Views.List.Main.Validators
{
    internal class ListAbbreviationCategoryModelValidator
        : AbstractValidator<CategoryModel>
    {
    }
}
