/*
 * Holds one replayable caption line as a set of change-notifying properties, with value equality
 * and a tab-separated text form, and builds a per-captioner speaker lookup from the current
 * session. Each setter returns early on an unchanged value, reads the old value, stores the new
 * one and passes both to OnPropertyChanged. Equals and GetHashCode cover the same nine properties,
 * so models that compare equal also hash alike. Speaker.FromDomainModel reads session items and
 * session speakers through ApplicationContext.Instance and returns a dictionary keyed by captioner
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Views.Captioning
{
    class ReplayModel : ModelBase
   {
      private int LineId_value;
      private int LineIndex_value;
      private int AreaId_value;
      private int CaptionerId_value;
      private int SpeakerId_value;
      private long Start_value;
      private long ChangeTimeStamp_value;
      private string Text_value;
       private bool Deleted_value = false;

        public int LineId
      {
         get { return this.LineId_value; }
         // Returning early on an equal value keeps repeated assignments from raising a change;
         // every setter below follows this same shape.
         set { if (this.LineId_value == value) return;
             var oldValue = this.LineId;
             this.LineId_value = value;
             var newValue = this.LineId;
            this.OnPropertyChanged("LineId", oldValue, newValue);
         }
      }
       public int LineIndex
      {
         get { return this.LineIndex_value; }
         set { if (this.LineIndex_value == value) return;
             var oldValue = this.LineIndex;
             this.LineIndex_value = value;
             var newValue = this.LineIndex;
            this.OnPropertyChanged("LineIndex", oldValue, newValue);
         }
      }
      public int AreaId
      {
         get { return this.AreaId_value; }
         set { if (this.AreaId_value == value) return;
             var oldValue = this.AreaId;
             this.AreaId_value = value;
             var newValue = this.AreaId;
            this.OnPropertyChanged("AreaId", oldValue, newValue);
         }
      }
      public int CaptionerId
      {
         get { return this.CaptionerId_value; }
         set { if (this.CaptionerId_value == value) return;
             var oldValue = this.CaptionerId;
             this.CaptionerId_value = value;
             var newValue = this.CaptionerId;
            this.OnPropertyChanged("CaptionerId", oldValue, newValue);
         }
      }
       public int SpeakerId
      {
         get { return this.SpeakerId_value; }
         set { if (this.SpeakerId_value == value) return;
             var oldValue = this.SpeakerId;
             this.SpeakerId_value = value;
             var newValue = this.SpeakerId;
            this.OnPropertyChanged("SpeakerId", oldValue, newValue);
         }
      }
       public long Start
      {
         get { return this.Start_value; }
         set { if (this.Start_value == value) return;
             var oldValue = this.Start;
             this.Start_value = value;
             var newValue = this.Start;
            this.OnPropertyChanged("Start", oldValue, newValue);
         }
      }
       public long ChangeTimeStamp
      {
         get { return this.ChangeTimeStamp_value; }
         set { if (this.ChangeTimeStamp_value == value) return;
             var oldValue = this.ChangeTimeStamp;
             this.ChangeTimeStamp_value = value;
             var newValue = this.ChangeTimeStamp;
            this.OnPropertyChanged("ChangeTimeStamp", oldValue, newValue);
         }
      }
       public string Text
      {
         get { return this.Text_value; }
         // Ordinal match, so any difference in case or characters counts as a change.
         set { if (String.Equals(this.Text_value, value, StringComparison.Ordinal)) return;
             var oldValue = this.Text;
             this.Text_value = value;
             var newValue = this.Text;
            this.OnPropertyChanged("Text", oldValue, newValue);
         }
      }
        public bool IsDeleted
        {
            get { return this.Deleted_value; }
            set { if (this.Deleted_value == value) return;
                var oldValue = this.IsDeleted;
                this.Deleted_value = value;
                var newValue = this.IsDeleted;
                this.OnPropertyChanged("IsDeleted", oldValue, newValue);
            }
        }

        public ReplayModel()
        {
        }

        /// <summary>
        /// Copies through the property setters rather than the fields, so each value that differs
        /// from its default raises a change on the new instance; a null model throws on its first
        /// read.
        /// </summary>
        public ReplayModel(ReplayModel model)
        {
            LineId = model.LineId;
            LineIndex = model.LineIndex;
            CaptionerId = model.CaptionerId;
            AreaId = model.AreaId;
            SpeakerId = model.SpeakerId;
            Start = model.Start;
            ChangeTimeStamp = model.ChangeTimeStamp;
            Text = model.Text;
            IsDeleted = model.IsDeleted;
        }

        public override bool Equals(object obj)
        {
            // The pattern test yields false for null and for any object that is not a ReplayModel,
            // so the typed overload never sees null from here.
            if (!(obj is ReplayModel other))
            {
                return false;
            }

            return Equals(other);
        }

        protected bool Equals(ReplayModel other)
        {
            // Text is compared with the default string equality, so two null texts are equal.
            return LineId == other.LineId &&
                   LineIndex == other.LineIndex &&
                   CaptionerId == other.CaptionerId &&
                   AreaId == other.AreaId &&
                   SpeakerId == other.SpeakerId &&
                   Start == other.Start &&
                   ChangeTimeStamp == other.ChangeTimeStamp &&
                   string.Equals(Text, other.Text) &&
                   IsDeleted == other.IsDeleted;
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 is allowed to overflow and wrap; for example LineId 1 and
            // LineIndex 2 give 1 * 397 ^ 2 = 399 after the second step.
            unchecked
            {
                var hashCode = LineId;
                hashCode = (hashCode * 397) ^ LineIndex;
                hashCode = (hashCode * 397) ^ CaptionerId.GetHashCode();
                hashCode = (hashCode * 397) ^ AreaId.GetHashCode();
                hashCode = (hashCode * 397) ^ SpeakerId;
                hashCode = (hashCode * 397) ^ Start.GetHashCode();
                hashCode = (hashCode * 397) ^ ChangeTimeStamp.GetHashCode();
                // A null Text adds 0, which matches Equals treating two null texts as equal.
                hashCode = (hashCode * 397) ^ (Text != null ? Text.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsDeleted.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            // Only the index and text appear, separated by a tab, so two different lines with the
            // same index and text print alike.
            return $"Line index: {LineIndex}\tText: {Text}";
        }
   }

    class Speaker
    {
        public int SpeakerId { get; set; }
        public string Name { get; set; }
        public System.Drawing.Color Color { get; set; }

        public override string ToString()
        {
            return $"{SpeakerId}: {Name}";
        }

        /// <summary>
        /// Maps each captioner id to the speaker named on that captioner's most recently changed
        /// session item.
        /// </summary>
        internal static Dictionary<int, Speaker> FromDomainModel()
        {
            // Sorting before grouping matters: GroupBy keeps source order inside each group, so
            // the first item of every group is that captioner's latest change.
            var replayModels = ApplicationContext.Instance.MainController.Session.SessionLocal.Items
                .OrderByDescending(x => x.ChangeTimestamp)
                .GroupBy(x => x.CaptionerId)
                .ToList();
            // This Where is deferred, so it is evaluated again on each FirstOrDefault call inside
            // the loop; only speakers with an Ordinal value can match.
            var speakerDomainModels = ApplicationContext.Instance.Session.Speakers.Items
                .Where(x => x.Ordinal.HasValue);
            var speakers = new Dictionary<int, Speaker>();
            foreach (var replays in replayModels)
            {
                var firstItem = replays.FirstOrDefault();
                if (firstItem == null)
                {
                    continue;
                }

                var speaker = speakerDomainModels.FirstOrDefault(x => x.Id == firstItem.SpeakerId);
                
                // A captioner whose latest item points to a missing or ordinal-less speaker is
                // left out of the result, even if older items name a valid one.
                if (speaker == null)
                {
                    continue;
                }
                
                // Add cannot collide because each group key is a distinct captioner id.
                speakers.Add(firstItem.CaptionerId, new Speaker
                {
                    SpeakerId = speaker.Id,
                    Name = speaker.Name,
                    Color = speaker.Color
                });
            }

            return speakers;
        }
    }
}
