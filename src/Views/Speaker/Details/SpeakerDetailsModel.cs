using System.Drawing;
using System.Linq;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Speaker.Details
{
    [Validator(typeof(SpeakerDetailsModelValidator))]
    internal class SpeakerDetailsModel : ModelBase
    {
        public string Name { get; set; }

        public Color Color { get; set; }

        internal SpeakerDomainModel DomainModel { get; set; }

        /// <summary>
        /// Finds the active speaker (one with an ordinal) of this name in the session; the edits
        /// stay on this model until the controller copies them back.
        /// </summary>
        internal static SpeakerDetailsModel FromDomainModel(string name)
        {
            var domainModel = ApplicationContext.Instance.Session.Speakers.Items.First(x => x.Name == name && x.Ordinal.HasValue);

            return new SpeakerDetailsModel
            {
                Name = domainModel.Name,
                Color = domainModel.Color,
                DomainModel = domainModel
            };
        }
    }
}
