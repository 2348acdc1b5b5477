/*
 * Holds what the add-speaker dialog edits: names, colors and a display flag. The view binds to it,
 * and the controller reads it to build the new speaker. FromDomainModel ties it to the session's
 * live speaker collection, which both the controller and the validator query.
 */
using System.Drawing;
using Color = System.Drawing.Color;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Properties;

namespace BeltaFen.Desktop.Views.Speaker.Add
{
    [Validator(typeof(SpeakerAddModelValidator))]
    internal class SpeakerAddModel : ModelBase
    {
        public string Name { get; set; }

        public string AudienceName { get; set; }

        /// <summary>
        /// Yellow matches the initial BackColor of the color buttons in the view, so an untouched
        /// choice agrees with what is shown.
        /// </summary>
        public Color Color { get; set; } = Color.Yellow;
        public Color AudienceColor { get; set; } = Color.Yellow;
        public bool IsDisplayName { get; set; } = false;
        internal SpeakerDomainModel DomainModel { get; set; }
        internal SpeakerCollectionDomainModel CollectionDomainModel;
        /// <summary>
        /// No domain model is passed in. Only the collection is set, and DomainModel stays null.
        /// </summary>
        internal static SpeakerAddModel FromDomainModel()
        {
            var collectionDomainModel = ApplicationContext.Instance.Session.Speakers;

            var model = new SpeakerAddModel
            {
               CollectionDomainModel = collectionDomainModel
            };

            return model;
        }
    }
}
