/*
 * Carries the name typed when adding a captioner, which the validator named in its attribute
 * checks, together with references to the captioner collection and one captioner domain model.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Setup.Navigation.Validators;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    [Validator(typeof(SetupNavigationAddCaptionerModelValidator))]
    internal class SetupNavigationAddCaptionerModel : ModelBase
    {
        public string Name { get; set; }

        internal CaptionerCollectionDomainModel CollectionDomainModel;
        internal CaptionerDomainModel DomainModel;
    }
}
