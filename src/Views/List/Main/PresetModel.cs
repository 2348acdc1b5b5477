/*
 * View model for a named preset that holds an observable list of abbreviation models and tracks
 * one selected entry. Setters skip unchanged values and otherwise report the old and new value
 * through OnPropertyChanged. FromDomainModel wraps a preset domain model, giving the preset and
 * each abbreviation model it creates the same domainModel.Abbreviations collection.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.List.Main.Validators;
using System.Collections.ObjectModel;

namespace BeltaFen.Desktop.Views.List.Main
{
    [Validator(typeof(ListAbbreviationPresetModelValidator))]
    internal class PresetModel : ModelBase
    {
        private string name;
        public string Name
        {
            get => name;
            set
            {
                if (name == value)
                {
                    return;
                }

                var oldValue = Name;
                name = value;
                var newValue = Name;
                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        /// <summary>
        /// Stays null until something selects an entry, because neither the constructor nor
        /// FromDomainModel picks one.
        /// </summary>
        private AbbreviationModel activeAbbreviation;
        public AbbreviationModel ActiveAbbreviation
        {
            get => activeAbbreviation;
            set
            {
                if (activeAbbreviation == value)
                {
                    return;
                }

                var oldValue = ActiveAbbreviation;
                activeAbbreviation = value;
                var newValue = ActiveAbbreviation;
                OnPropertyChanged(nameof(ActiveAbbreviation), oldValue, newValue);
            }
        }

        private ObservableCollection<AbbreviationModel> abbreviations;
        public ObservableCollection<AbbreviationModel> Abbreviations
        {
            get => abbreviations;
            set
            {
                if (abbreviations == value)
                {
                    return;
                }

                var oldValue = Abbreviations;
                abbreviations = value;
                var newValue = Abbreviations;
                OnPropertyChanged(nameof(Abbreviations), oldValue, newValue);
            }
        }

        private AbbreviationCollectionDomainModel collectionDomainModel;
        internal AbbreviationCollectionDomainModel CollectionDomainModel
        {
            get => collectionDomainModel;
            set
            {
                if (collectionDomainModel == value)
                {
                    return;
                }

                var oldValue = CollectionDomainModel;
                collectionDomainModel = value;
                var newValue = CollectionDomainModel;
                OnPropertyChanged(nameof(CollectionDomainModel), oldValue, newValue);
            }
        }

        public PresetModel(string name)
        {
            Name = name;
            // Starts empty so Abbreviations is not null right after construction. FromDomainModel
            // replaces this collection in its initializer, which raises a second change
            // notification.
            Abbreviations = new();
        }

        internal static PresetModel FromDomainModel(PresetDomainModel domainModel)
        {
            // The constructor runs first, so Name and the empty collection are set before the
            // initializer assigns the collection domain model and swaps in the converted
            // abbreviations.
            return new PresetModel(domainModel.Name)
            {
                CollectionDomainModel = domainModel.Abbreviations,
                Abbreviations = new(AbbreviationModel.FromDomainModel(domainModel.Abbreviations)),
            };
        }
    }
}
