/*
 * Carries the id of a deleted speaker. The parameterless constructor leaves it 0.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    public class SpeakerDeletedEventArgs : System.EventArgs
    {
        public int DeletedSpeakerId { get; set; }

        public SpeakerDeletedEventArgs()
        { }
        public SpeakerDeletedEventArgs(int deletedSpeakerId)
        {
            this.DeletedSpeakerId = deletedSpeakerId;
        }
    }
}
