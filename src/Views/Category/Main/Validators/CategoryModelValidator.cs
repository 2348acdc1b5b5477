using FluentValidation;

namespace BeltaFen.Desktop.Views.Category.Main.Validators
{
    /// <summary>
    /// Validator for <see cref="CategoryModel"/>.
    /// </summary>
    internal class CategoryModelValidator : AbstractValidator<CategoryModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryModelValidator"/> class.
        /// </summary>
        public CategoryModelValidator()
        {
        }
    }
}
