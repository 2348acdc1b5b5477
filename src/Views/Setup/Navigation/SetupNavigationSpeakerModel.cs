/*
 * Wraps a Bluetooth speaker record for the setup views, copying its id and name and turning its
 * stored colour string back into a Color.
 */
using BeltaFen.Desktop.Models.Bluetooth;
using System.Drawing;
using System.Linq;

#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    /// <summary>
    /// Provides an interface between the View and the domain model.
    /// </summary>
    internal class SetupNavigationSpeakerModel
    {
        public int    SpeakerId   { get; set; }
        public string Name        { get; set; }
        public Color  Color       { get; set; }

        public SetupNavigationSpeakerModel(Models.Bluetooth.Speaker speaker)
        {
            var domainModel = ApplicationContext.Instance.Session.Speakers.Items.FirstOrDefault(x => x.Ordinal == speaker.SpeakerId);

            SpeakerId = speaker.SpeakerId;
            Name = speaker.Name;
            // int.Parse reverses the ToArgb string written by SessionMessages, so "-65536" gives
            // opaque red; a non-numeric string throws FormatException.
            Color = Color.FromArgb(int.Parse(speaker.Color));
        }
    }
}
