using System.Linq;
using FluentValidation;
using BeltaFen.Desktop.Models;
using System.ComponentModel;
namespace BeltaFen.Desktop.Views.Speaker.Add
{
    internal class SpeakerAddModelValidator : AbstractValidator<SpeakerAddModel>
    {
        ComponentResourceManager rm = new ComponentResourceManager(typeof(SpeakerAddView));
        /// <summary>
        /// Instantiates new fluent validator for Speaker add 
        /// </summary>
        public SpeakerAddModelValidator()
        {
            RuleFor(x => x.Name).NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator"))
                .Must((model, name) => UniquePredicate(model, name))
                .WithMessage(item => rm.GetString("Speaker") + " " + item.Name + " " + rm.GetString("SpeakerAlreadyExistsValidator"));
            // Adding is refused once nine speakers have an ordinal, since each active speaker
            // needs a free number-pad key.
            RuleFor(x => x.CollectionDomainModel).Must(MaximumNumberOfSpeakers).WithMessage(rm.GetString("MaxNumberOfSpeakersValidator"));
        }

        private bool MaximumNumberOfSpeakers(SpeakerCollectionDomainModel domainModel)
        {
            // Only speakers with an ordinal count as active; inactive ones do not use up a slot.
            var activeSpeakers = domainModel.Items.Count(x => x.Ordinal != null);
            if (activeSpeakers >= 9)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A name clashes only with an active speaker. An inactive speaker with the same name is
        /// allowed, wherever it stands in the list.
        /// </summary>
        private bool UniquePredicate(SpeakerAddModel model, string name)
        {
            // The comparison is exact and case-sensitive.
            var speaker = model.CollectionDomainModel.Items.FirstOrDefault(x => x.Name == name && x.Ordinal.HasValue);
            if (speaker != null)
            {
                return !speaker.Ordinal.HasValue;
            }

            return true;
        }
    }
}
