/*
 * Holds one script line: an integer id and its text, each notifying with old and new values only
 * when the value changes.
 */
using System;
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ScriptLineDomainModel : NamedDomainModel
    {
        private int _id;
        private string _text;

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    // The old value is read before the write, so the notification gets both, such
                    // as 4 and 9 when Id goes from 4 to 9.
                    var oldValue = Id;
                    _id = value;
                    OnPropertyChanged(nameof(Id), oldValue, Id);
                }
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Ordinal comparison, so a case-only edit notifies, while identical text or null
                // over null does not.
                if (!string.Equals(_text, value, StringComparison.Ordinal))
                {
                    var oldValue = Text;
                    _text = value;
                    OnPropertyChanged(nameof(Text), oldValue, Text);
                }
            }
        }
    }
}
