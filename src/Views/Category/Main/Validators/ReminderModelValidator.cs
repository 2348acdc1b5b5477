using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using FluentValidation;

using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Category.Main.Validators
{
    /// <summary>
    /// Validator for <see cref="ReminderModel"/>.
    /// </summary>
    internal class ReminderModelValidator : AbstractValidator<ReminderModel>
    {
        /// <summary>
        /// Messages come from the category view's resources, shared with the override validator.
        /// </summary>
        private ComponentResourceManager rm;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReminderModelValidator"/> class.
        /// </summary>
        public ReminderModelValidator()
        {
            rm = new ComponentResourceManager(typeof(CategoryView));
            RuleFor(x => x.Abbreviation).NotEmpty().WithMessage(rm.GetString("AbbreviationMustNotBeEmptyValidator")).Must(UniqueReminderPredicate);
        }

        private bool UniqueReminderPredicate(ReminderModel model, string abbreviation)
        {
            // Same rule as for overrides: an exact match among the active category's other saved
            // reminders fails the rule at once.
            var any = ApplicationContext.Instance.Model.Categories.ActiveCategory!.Reminders!.Items.Any(x => x.Abbreviation == abbreviation && x != model.DomainModel);

            if (!any)
            {
                // Only when no other saved reminder matches does the domain collection decide
                // uniqueness.
                return model.CollectionDomainModel.IsUnique(model.DomainModel, abbreviation);
            }

            return false;
        }
    }
}
