/*
 * Wraps one reminder of the category for the view; its full text is resolved when the wrapper is
 * built rather than read from the domain reminder. FromDomainModel makes one wrapper per domain
 * item, in order, and resolves each text with ReminderFullText. That method tries the active
 * category's overrides first, then the active preset of each sublist, and falls back to an empty
 * string.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Category.Main.Validators;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace BeltaFen.Desktop.Views.Category.Main
{
    [Validator(typeof(ReminderModelValidator))]
    internal class ReminderModel : ModelBase
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string abbreviation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fullText;

        #endregion

        #region Internal Fields

        internal ReminderCollectionDomainModel CollectionDomainModel;
        internal ReminderDomainModel DomainModel;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// DomainModel starts as a new empty reminder, so it is not null before FromDomainModel's
        /// initializer replaces it.
        /// </summary>
        internal ReminderModel(ReminderCollectionDomainModel collectionDomainModel) => (CollectionDomainModel, DomainModel) = (collectionDomainModel, new ReminderDomainModel());

        #endregion

        #region Internal Methods

        internal static List<ReminderModel> FromDomainModel(ReminderCollectionDomainModel domainModel)
        {
            // The lists are copied once into a List, so every reminder's lookup walks the same
            // snapshot.
            var listItems = ApplicationContext.Instance.Model.Lists.Items.ToList();

            return domainModel.Items.Select(abbreviation => new ReminderModel(domainModel)
            {
                Abbreviation = abbreviation.Abbreviation,
                FullText = ReminderFullText(listItems, abbreviation.Abbreviation),
                DomainModel = abbreviation
            }).ToList();
        }

        private static string ReminderFullText(List<ListDomainModel> listItems, string abbreviation)
        {
            // Overrides come from the application's active category, not from the collection
            // passed to FromDomainModel, and they take precedence over any list entry. For
            // example, an abbreviation with both an override and a preset entry returns the
            // override's text.
            OverrideDomainModel overrideItem = ApplicationContext.Instance.Model.Categories.ActiveCategory.Overrides.Items.Where(x => x.Abbreviation == abbreviation).FirstOrDefault();
            if (overrideItem != null)
            {
                return overrideItem.FullText;
            }

            // Lists and sublists are searched in order, and the first active preset holding the
            // abbreviation supplies the text.
            foreach (ListDomainModel listItem in listItems)
            {
                foreach (SubListDomainModel subListItem in listItem.SubLists.Items)
                {
                    // This is null when the sublist names an active preset it does not contain,
                    // and the sublist is then passed over.
                    PresetDomainModel presetItem = subListItem.Presets.Items
                        .Where(x => x.Name == subListItem.ActivePresetName)
                        .FirstOrDefault();

                    AbbreviationDomainModel abbreviationItem = presetItem?.Abbreviations.Items.Where(x => x.Abbreviation == abbreviation).FirstOrDefault();
                    if (abbreviationItem != null)
                    {
                        return abbreviationItem.FullText;
                    }
                }
            }

            // With no match anywhere the text is empty rather than null.
            return "";
        }

        #endregion

        #region Public Properties

        public string Abbreviation
        {
            get => abbreviation;
            set
            {
                if (object.Equals(abbreviation, value))
                    return;

                object oldValue = Abbreviation;
                abbreviation = value;
                object newValue = Abbreviation;

                OnPropertyChanged(nameof(Abbreviation), oldValue, newValue);
            }
        }

        public string FullText
        {
            get => fullText;
            set
            {
                if (object.Equals(fullText, value))
                    return;

                object oldValue = FullText;
                fullText = value;
                object newValue = FullText;

                OnPropertyChanged(nameof(FullText), oldValue, newValue);
            }
        }

        #endregion
    }
}
