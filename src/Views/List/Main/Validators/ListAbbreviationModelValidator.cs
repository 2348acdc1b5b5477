/*
 * Validates an abbreviation edited in the list view: both texts must be non-empty, and the
 * abbreviation must be unique within the active preset of the application's active list. Messages
 * are localized from ListCollectionView's resources.
 */
using FluentValidation;
using System.ComponentModel;
using System.Linq;
using System.Resources;

namespace BeltaFen.Desktop.Views.List.Main.Validators
{
    internal class ListAbbreviationModelValidator
        : AbstractValidator<AbbreviationModel>
    {
        public ListAbbreviationModelValidator()
            : base()
        {
            rm = new ComponentResourceManager(typeof(ListCollectionView));
            RuleFor(x => x.Abbreviation)
                .NotEmpty()
                .WithMessage(rm.GetString("AbbreviationMustNotBeEmptyValidator"))
                .Must(UniqueAbbreviationPredicate)
                .WithMessage(AlreadyExistsMessage);

            RuleFor(x => x.FullText)
                .NotEmpty()
                .WithMessage(rm.GetString("FullTextMustNotBeEmptyValidator"));
        }

        /// <summary>
        /// The preset is looked up from global application state, not from the model being
        /// validated; when no preset matches the active name, the uniqueness rule passes. IsUnique
        /// also receives the model's own domain object.
        /// </summary>
        private bool UniqueAbbreviationPredicate(AbbreviationModel model, string abbreviation)
        {
            var activePresetName = ApplicationContext.Instance.Model.Lists.ActiveList.ActiveSubList.ActivePresetName;
            var preset = ApplicationContext.Instance.Model.Lists.ActiveList.ActiveSubList.Presets.Items.FirstOrDefault(x => x.Name == activePresetName);
            if (preset is null)
            {
                return true;
            }

            return preset.Abbreviations.IsUnique(model.DomainModel, abbreviation);
        }

        private System.ComponentModel.ComponentResourceManager rm;

        /// <summary>
        /// The message is built for each failure so that it names the duplicate abbreviation.
        /// </summary>
        private string AlreadyExistsMessage(AbbreviationModel item)
        {
            return rm.GetString("Abbreviation") + ": " + item.Abbreviation + " " + rm.GetString("AlreadyExistsValidator");
        }
    }
}
