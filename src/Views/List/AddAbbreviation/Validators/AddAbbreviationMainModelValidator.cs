/*
 * Validates the add-abbreviation main model: each list item must be non-empty, the abbreviation
 * non-empty and absent from the active list, and the full text non-empty. Messages are built from
 * the add-abbreviation view's localized resources.
 */
namespace BeltaFen.Desktop.Views.List.AddAbbreviation.Validators
{
    using System.ComponentModel;
    using System.Linq;

    using FluentValidation;

    internal class AddAbbreviationMainModelValidator : AbstractValidator<AddAbbreviationMainModel>
    {
        /// <summary>
        /// Reads the same resources as AddAbbreviationView, so the messages match the view's
        /// language.
        /// </summary>
        private ComponentResourceManager rm;

        public AddAbbreviationMainModelValidator()
        {
            this.rm = new ComponentResourceManager(typeof(AddAbbreviationView));    

            // Applies NotEmpty to each element of ListItems, not to the collection, so an empty
            // collection passes.
            this.RuleForEach(x => x.ListItems).NotEmpty().WithMessage(this.rm.GetString("ListItems") + ": " + this.rm.GetString("MustNotBeEmptyValidator"));

            // The failure message for the uniqueness rule puts the typed abbreviation between the
            // field name and the resource text.
            this.RuleFor(x => x.Abbreviation).NotEmpty().WithMessage(this.rm.GetString("Abbreviation") + ": " + this.rm.GetString("MustNotBeEmptyValidator")).Must(UniquePredicate).WithMessage(item => this.rm.GetString("Abbreviation") + ": " + item.Abbreviation + this.rm.GetString("AlreadyExistsValidator"));
            this.RuleFor(x => x.FullText).NotEmpty().WithMessage(this.rm.GetString("FullTextMustNotBeEmptyValidator"));
        }

        /// <summary>
        /// Returns false only when the list named by ActiveListItem exists and some sub-list's
        /// active preset already holds this abbreviation. An empty ActiveListItem, or a name that
        /// matches no list, counts as unique. For example, with active list "Medical" whose active
        /// preset holds "bp", typing "bp" fails and "bq" passes.
        /// </summary>
        private bool UniquePredicate(AddAbbreviationMainModel model, string abbreviation)
        {
            if (string.IsNullOrEmpty(model.ActiveListItem) == false)
            {
                var chosenList = model.CollectionDomainModel.Items.FirstOrDefault(x => x.Name == model.ActiveListItem);

                if (chosenList != null)
                {
                    foreach (var subModel in chosenList.SubLists.Items)
                    {
                        var preset = subModel.Presets.Items.FirstOrDefault(x => x.Name == subModel.ActivePresetName);

                        // The comparison is exact and case-sensitive. A sub-list whose active preset
                        // name matches none of its presets holds no duplicate.
                        var exists = preset?.Abbreviations.Items.Any(x => x.Abbreviation == abbreviation) == true;

                        if (exists)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
