/*
 * A Message whose type is fixed to ShowSpeakerNameChanged and whose payload is one flag under
 * showSpeakerName. ToString gives, for example, "ShowSpeakerNameChanged: True".
 */
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using System;

namespace BeltaFen.Desktop.Models.Bluetooth
{
    class ShowSpeakerNameChangedMessage : Message
    {
        [JsonProperty("showSpeakerName")]
        public bool ShowSpeakerName
        {
            get; private set;
        }
        public ShowSpeakerNameChangedMessage(bool showSpeakerName) : base(MessageTypeEnum.ShowSpeakerNameChanged)
        {
            this.ShowSpeakerName = showSpeakerName;
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}", base.ToString(), this.ShowSpeakerName);
        }
    }
}
