using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using FluentValidation;

using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Category.Main.Validators
{
    /// <summary>
    /// Validator for <see cref="OverrideModel"/>.
    /// </summary>
    internal class OverrideModelValidator : AbstractValidator<OverrideModel>
    {
        /// <summary>
        /// Holds the resource manager of the category view so the validation messages come from
        /// that view's resources.
        /// </summary>
        private ComponentResourceManager rm;

        /// <summary>
        /// Initializes a new instance of the <see cref="OverrideModelValidator"/> class.
        /// </summary>
        public OverrideModelValidator()
        {
            rm = new ComponentResourceManager(typeof(CategoryView));
            RuleFor(x => x.Abbreviation).NotEmpty().WithMessage(rm.GetString("AbbreviationMustNotBeEmptyValidator")).Must(UniqueOverridePredicate);
            RuleFor(x => x.FullText).NotEmpty().WithMessage(rm.GetString("FullTextMustNotBeEmptyValidator"));
        }

        private bool UniqueOverridePredicate(OverrideModel model, string abbreviation)
        {
            // An abbreviation is rejected when any other entry already saved in the active category
            // uses it exactly (ordinal, case-sensitive string equality), before the domain
            // collection is checked.
            var any = ApplicationContext.Instance.Model.Categories.ActiveCategory!.Overrides!.Items.Any(x => x.Abbreviation == abbreviation && x != model.DomainModel);

            if (!any)
            {
                // Only when no other saved entry matches does the domain collection decide, given
                // the entry itself so it can be excluded from the comparison.
                return model.CollectionDomainModel.IsUnique(model.DomainModel, abbreviation);
            }

            return false;
        }
    }
}
