using System.Linq;
using FluentValidation;
using System.ComponentModel;
namespace BeltaFen.Desktop.Views.Speaker.Details
{
    internal class SpeakerDetailsModelValidator : AbstractValidator<SpeakerDetailsModel>
    {
        ComponentResourceManager rm = new ComponentResourceManager(typeof(SpeakerDetailsView));
        /// <summary>
        /// Instantiates new fluent validator for Speaker details 
        /// </summary>
        public SpeakerDetailsModelValidator()
        {
            RuleFor(x => x.Name).NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator"))
                .Must((model, name) => UniquePredicate(model, name))
                .WithMessage(item => rm.GetString("Speaker") + " " + item.Name + " " + rm.GetString("SpeakerAlreadyExistsValidator"));
        }

        /// <summary>
        /// As when adding, a name clashes only with another active speaker; the speaker's own
        /// name is allowed.
        /// </summary>
        private bool UniquePredicate(SpeakerDetailsModel model, string name)
        {
            return !ApplicationContext.Instance.Session.Speakers.Items.Any(x => x.Name == name && x.Ordinal.HasValue && x != model.DomainModel);
        }
    }
}
