/*
 * Editable view model for one abbreviation entry: the abbreviation, its full text, and the name of
 * the category that overrides it. Each setter skips unchanged values and otherwise reports the old
 * and new value through OnPropertyChanged. FromDomainModel builds one model per item of a
 * collection domain model. It links each model to that collection and to its own item, and finds
 * the override category by searching the application's global categories.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.List.Main.Validators;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Views.List.Main
{
    [Validator(typeof(ListAbbreviationModelValidator))]
    internal class AbbreviationModel : ModelBase
    {
        private string abbreviation;
        public string Abbreviation
        {
            get => abbreviation;
            set
            {
                // Equal strings return early, so no change notification is raised, and null equal
                // to null counts as unchanged.
                if (abbreviation == value)
                {
                    return;
                }

                var oldValue = Abbreviation;
                abbreviation = value;
                var newValue = Abbreviation;
                OnPropertyChanged(nameof(Abbreviation), oldValue, newValue);
            }
        }

        private string fullText;
        public string FullText
        {
            get => fullText;
            set
            {
                if (fullText == value)
                {
                    return;
                }

                var oldValue = FullText;
                fullText = value;
                var newValue = FullText;
                OnPropertyChanged(nameof(FullText), oldValue, newValue);
            }
        }

        private string overideCategory;
        public string OverideCategory
        {
            get => overideCategory;
            set
            {
                if (overideCategory == value)
                {
                    return;
                }

                var oldValue = OverideCategory;
                overideCategory = value;
                var newValue = OverideCategory;
                OnPropertyChanged(nameof(OverideCategory), oldValue, newValue);
            }
        }

        internal AbbreviationCollectionDomainModel CollectionDomainModel;
        internal AbbreviationDomainModel DomainModel;

        internal AbbreviationModel(AbbreviationCollectionDomainModel collectionDomainModel)
        {
            CollectionDomainModel = collectionDomainModel;
            // Starts with a fresh domain item. FromDomainModel's initializer replaces it with the
            // existing item, so this new instance only survives for models created directly.
            DomainModel = new();
        }

        internal static List<AbbreviationModel> FromDomainModel(AbbreviationCollectionDomainModel domainModel)
        {
            // OverideFromCategory scans every category for every item, so the cost grows with
            // items times categories.
            return domainModel.Items.Select(abbreviation => new AbbreviationModel(domainModel)
            {
                Abbreviation = abbreviation.Abbreviation,
                FullText = abbreviation.FullText,
                OverideCategory = OverideFromCategory(abbreviation.Abbreviation),
                DomainModel = abbreviation,
            }).ToList();
        }

        internal static string OverideFromCategory(string abbreviation)
        {
            var categories = ApplicationContext.Instance.Model.Categories.Items.ToList();

            foreach (var c in categories)
            {
                // Matching uses case-sensitive ordinal string equality, and the first category in
                // order wins. If categories A and B both override the same abbreviation, A is
                // returned.
                if (c.Overrides.Items.Any(x => x.Abbreviation == abbreviation))
                {
                    return c.Name;
                }
            }

            // An empty string, not null, signals that no category overrides the abbreviation.
            return string.Empty;
        }
    }
}
