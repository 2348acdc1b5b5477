using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System.Collections.Generic;

namespace BeltaFen.Desktop.Models
{
    /// <summary>
    /// A captioner: the list it expands from, the area it types into and its active speaker
    /// ordinal. Its keyboards are bound at run time and not saved.
    /// </summary>
    internal class CaptionerDomainModel : NamedDomainModel
    {
        private int id;
        private bool isDefault;
        private OnlineStatusType onlineStatus;
        private int activeAreaId;
        private int activeSpeakerId;
        private string listName;

        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public bool IsDefault
        {
            get => isDefault;
            set => SetProperty(ref isDefault, value);
        }

        public OnlineStatusType OnlineStatus
        {
            get => onlineStatus;
            set => SetProperty(ref onlineStatus, value);
        }

        public int ActiveAreaId
        {
            get => activeAreaId;
            set => SetProperty(ref activeAreaId, value);
        }

        public int ActiveSpeakerId
        {
            get => activeSpeakerId;
            set => SetProperty(ref activeSpeakerId, value);
        }

        public string ListName
        {
            get => listName;
            set => SetProperty(ref listName, value);
        }

        [JsonIgnore]
        public List<KeyboardDevice> KeyboardCollection { get; set; } = new List<KeyboardDevice>();
    }
}
