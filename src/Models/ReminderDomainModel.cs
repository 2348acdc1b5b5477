/*
 * A reminder model whose Abbreviation is an alias for the inherited Name. Setting it stores into
 * Name and raises a change under the Abbreviation name, but only when the text differs ordinally.
 */
using System;
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ReminderDomainModel : NamedDomainModel
    {
        public string Abbreviation
        {
            get
            {
                return Name;
            }
            set
            {
                if (!string.Equals(Abbreviation, value, StringComparison.Ordinal))
                {
                    var oldValue = Abbreviation;
                    Name = value;
                    OnPropertyChanged(nameof(Abbreviation), oldValue, Abbreviation);
                }
            }
        }
    }
}
