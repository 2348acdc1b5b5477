/*
 * Builds the list of lines shown on a second screen from the session's local items. For each
 * speaker and line pair, only the newest change is kept. That change is wrapped in a Line and a
 * LineChangedMessage, with its speaker looked up in the session. It is then copied into a
 * SetupNavigationSecondScreenModel, whose speaker colour is restored by
 * SetupNavigationSpeakerModel.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.Bluetooth;
using System;
using System.Collections.ObjectModel;
using System.Linq;

#nullable enable

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    /// <summary>
    /// Provides an interface between the View and the domain model.
    /// </summary>
    internal class SetupNavigationSecondScreenModel
    {
        public int        LineId    { get; set; }
        public int        SessionId { get; set; }
        public SetupNavigationSpeakerModel Speaker   { get; set; }
        public string     Text      { get; set; }
        public DateTime?  Timestamp { get; set; }

        internal static ObservableCollection<SetupNavigationSecondScreenModel> SessionMessages()
        {
            ObservableCollection<SetupNavigationSecondScreenModel> list = new ObservableCollection<SetupNavigationSecondScreenModel>();

            var sessionMessages = ApplicationContext.Instance.Session.SessionLocal.Items
                .GroupBy(item => new { item.SpeakerId, item.LineId })
                .SelectMany(lineGroup => lineGroup.OrderByDescending(x => x.ChangeTimestamp).Take(1), (lineGroup, lastItem) =>
                {
                    Line timestampLine = new Line();

                    // Speakers with an Ordinal are searched first, then those without one. Each
                    // search uses SingleOrDefault, so a duplicate Id within either set throws. The
                    // colour is stored as the decimal ARGB integer; for example, opaque red
                    // becomes "-65536".
                    var speaker = ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal.HasValue).Select(x => new Models.Bluetooth.Speaker() { Name = x.Name, SpeakerId = x.Id, Color= x.Color.ToArgb().ToString() }).SingleOrDefault(x => x.SpeakerId == lastItem.SpeakerId);
                    if (speaker == null)
                    {
                        speaker = ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal == null).Select(x => new Models.Bluetooth.Speaker() { Name = x.Name, SpeakerId = x.Id, Color = x.Color.ToArgb().ToString() }).SingleOrDefault(x => x.SpeakerId == lastItem.SpeakerId);
                    }
                    timestampLine.Speaker = speaker;
                    timestampLine.LineId = lastItem.LineId;
                    timestampLine.SessionId = 1;
                    timestampLine.Text = lastItem.Text;
                    // The DateTime(long) constructor reads ChangeTimestamp as ticks.
                    timestampLine.Timestamp = new DateTime(lastItem.ChangeTimestamp);

                    return new LineChangedMessage(timestampLine);
                }).ToList();
            foreach (var item in sessionMessages)
            {
                SetupNavigationSecondScreenModel secondScreenItem = new SetupNavigationSecondScreenModel()
                {
                    LineId = item.Line.LineId,
                    Speaker = new SetupNavigationSpeakerModel(item.Line.Speaker),
                    SessionId = item.Line.SessionId,
                    Text = item.Line.Text,
                    Timestamp = item.Line.Timestamp
                };

                list.Add(secondScreenItem);
            }

            return list;
        }
    }
}
