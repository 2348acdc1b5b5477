/*
 * Wraps one override of the category, an abbreviation and its full text, for the view. It keeps
 * the domain collection it came from and the domain object that edits are copied into.
 * FromDomainModel turns each domain item into one wrapper, keeping their order.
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
    [Validator(typeof(OverrideModelValidator))]
    internal class OverrideModel : ModelBase
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string abbreviation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fullText;

        #endregion

        #region Internal Fields

        internal OverrideCollectionDomainModel CollectionDomainModel;
        internal OverrideDomainModel DomainModel;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Starts with a new empty domain object so DomainModel is not null; FromDomainModel's
        /// initializer runs after this and replaces it with the source item.
        /// </summary>
        internal OverrideModel(OverrideCollectionDomainModel collectionDomainModel) => (CollectionDomainModel, DomainModel) = (collectionDomainModel, new OverrideDomainModel());

        #endregion

        #region Internal Methods

        internal static List<OverrideModel> FromDomainModel(OverrideCollectionDomainModel domainModel)
        {
            // The initializer sets Abbreviation and FullText through their setters, so each
            // wrapper raises change notifications while it is built, except for null values, which
            // equal the unset fields.
            return domainModel.Items.Select(abbreviation => new OverrideModel(domainModel)
            {
                Abbreviation = abbreviation.Abbreviation,
                FullText = abbreviation.FullText,
                DomainModel = abbreviation
            }).ToList();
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
