using FluentValidation;

namespace BeltaFen.Desktop.Views.Category.Main.Validators
{
    /// <summary>
    /// Validator for <see cref="ListModel"/>.
    /// </summary>
    internal class ListModelValidator : AbstractValidator<ListModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListModelValidator"/> class.
        /// </summary>
        public ListModelValidator()
        {
        }
    }
}
