/*
 * A collection of scripts that also records an active script shortcode as a change-notifying
 * string.
 */
using System;
using FluentValidation;
using BeltaFen.Desktop.Enums;
using Newtonsoft.Json;
using BeltaFen.Desktop.Views;

namespace BeltaFen.Desktop.Models
{
    class ScriptCollectionDomainModel : CollectionDomainModel<ScriptDomainModel>
    {
        private string _activeScriptShortcode;

        public string ActiveScriptShortcode
        {
            get
            {
                return _activeScriptShortcode;
            }
            set
            {
                // Ordinal comparison, so shortcodes that differ only in case count as different,
                // and assigning null when already null raises nothing.
                if (!string.Equals(_activeScriptShortcode, value, StringComparison.Ordinal))
                {
                    var oldValue = ActiveScriptShortcode;
                    _activeScriptShortcode = value;
                    OnPropertyChanged(nameof(ActiveScriptShortcode), oldValue, ActiveScriptShortcode);
                }
            }
        }
    }
}
