/*
 * Defines the JSON message models that are read and written with Newtonsoft attributes and
 * camelCase keys. Message stores a type enum. Each subclass fixes that type in its constructor and
 * adds one payload: desktop info, a caption line, a speaker list or a read response. Members
 * marked JsonProperty are serialized even when they are internal fields or have private setters.
 * Each ToString gives the message type followed by a short identifier of its payload.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Models.Bluetooth
{
    /// <summary>
    /// Names a desktop by Guid and display name. The fields are internal, but they are serialized
    /// under uuid and name because of JsonProperty.
    /// </summary>
    class DesktopInfo
    {
        [JsonProperty("uuid")]
        internal Guid Uuid;
        [JsonProperty("name")]
        internal String Name;

        public override string ToString()
        {
            // base.ToString() is object's version, the full type name, so the output starts with
            // that name before Id and Name.
            return string.Format("{0} Id:{1}, Name:{2}", base.ToString(), Uuid, Name);
        }
    }

    class DesktopChangedMessage : Message
    {
        [JsonProperty("desktopInfo")]
        public DesktopInfo DesktopInfo
        {
            get; private set;
        }
        public DesktopChangedMessage(DesktopInfo desktopInfo) : base(MessageTypeEnum.DesktopChanged)
        {
            this.DesktopInfo = desktopInfo;
        }

        public override string ToString()
        {
            return base.ToString() + ": " + this.DesktopInfo.ToString();
        }
    }
    /// <summary>
    /// Carries one Line under the line key, with its type fixed to LineChanged.
    /// </summary>
    class LineChangedMessage : Message
    {
        [JsonProperty("line")]
        public Line Line
        {
            get; private set;
        }
        public LineChangedMessage(Line line) : base(MessageTypeEnum.LineChanged)
        {
            this.Line = line;
        }

        public override string ToString()
        {
            return base.ToString() + ": " + this.Line.ToString();
        }
    }
    class Message
    {
        [JsonProperty("type")]
        public MessageTypeEnum MessageType
        {
            get; private set;
        }
        public Message(MessageTypeEnum messageType)
        {
            this.MessageType = messageType;
        }

        public override string ToString()
        {
            return this.MessageType.ToString();
        }
    }

    /// <summary>
    /// One caption line with its ids, its speaker and its text. The timestamps are nullable, so an
    /// absent value reads as null. IsDeleted defaults to false, so a JSON object without that key
    /// reads as not deleted.
    /// </summary>
    class Line
    {
        [JsonProperty("lineId")]
        public int LineId { get; set; }
        [JsonProperty("captionerId")]
        public int CaptionerId { get; set; }
        [JsonProperty("sessionId")]
        public int SessionId { get; set; }
        [JsonProperty("speaker")]
        public Speaker Speaker { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("timestamp")]
        public DateTime? Timestamp { get; set; }
        [JsonProperty("createdTimestamp")]
        public DateTime? CreatedTimestamp { get; set; }
        [JsonProperty("isDeleted")]
        public bool IsDeleted { get; set; } = false;

        public override string ToString()
        {
            return LineId.ToString();
        }
    }
    /// <summary>
    /// A success flag with an optional message. ToString prints only the flag, as True or False.
    /// </summary>
    class ReadResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }

        public override string ToString()
        {
            return Success.ToString();
        }
    }
    /// <summary>
    /// Unlike the other messages, its payload has a public setter.
    /// </summary>
    class ReadResponseChangedMessage : Message
    {
        [JsonProperty("readResponse")]
        public ReadResponse ReadResponse { get; set; }
        public ReadResponseChangedMessage(ReadResponse readResponse) : base(MessageTypeEnum.ReadResponseChanged)
        {
            this.ReadResponse = readResponse;
        }

        public override string ToString()
        {
            return base.ToString() + ": " + this.ReadResponse.ToString();
        }
    }

    /// <summary>
    /// Keys here come from the member names, for example MobileAppUuid, because the bare
    /// JsonProperty gives no name. These are not camelCase like the other classes.
    /// </summary>
    class ReadResult
    {
        [JsonProperty]
        internal Guid MobileAppUuid { get; set; }
        [JsonProperty]
        internal Guid SelectedDesktopUuid { get; set; }
        [JsonProperty]
        internal string SessionPin { get; set; }

        [JsonProperty]
        internal bool IsLogged { get; set; }

        internal bool ReadResultChanged(ReadResult readResult)
        {
            // True only when the other result has a non-blank pin and is a different object.
            // Equals is not overridden here, so a distinct instance with identical values still
            // counts as changed. A null argument throws.
            return !string.IsNullOrWhiteSpace(readResult.SessionPin) && !this.Equals(readResult);
        }
    }

    class Speaker
    {
        [JsonProperty("speakerId")]
        public int SpeakerId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("color")]
        public string Color { get; set; }

        public override string ToString()
        {
            return SpeakerId.ToString();
        }
    }
    /// <summary>
    /// Its type is fixed to SpeakerChanged, and it carries the full speaker list under the speakers
    /// key.
    /// </summary>
    class SpeakersChangedMessage : Message
    {
        [JsonProperty("speakers")]
        public List<Speaker> Speakers { get; private set; }
        public SpeakersChangedMessage(List<Speaker> speakers) : base(MessageTypeEnum.SpeakerChanged)
        {
            this.Speakers = speakers;
        }

        public override string ToString()
        {
            // Lists speaker ids after the type name. For example, speakers 3 and 7 give
            // "SpeakerChanged: 3, 7".
            return base.ToString() + ": " + String.Join(", ", Speakers);
        }
    }
}
