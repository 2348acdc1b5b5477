/*
 * Holds one speaker's display name for the navigation list and reports the old and new values
 * whenever the name changes.
 */
using System;
using System.Diagnostics;

namespace BeltaFen.Desktop.Views.Speaker.Navigation
{
    internal class SpeakerNavigationItemModel : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        public string Name
        {
            get => name;
            set
            {
                // The comparison is ordinal, so a change in letter case alone still counts as a
                // change.
                if (string.Equals(this.name, value, StringComparison.Ordinal))
                {
                    return;
                }

                var originalValue = this.Name;
                this.name = value;
                this.OnPropertyChanged(nameof(Name), originalValue, this.Name);
            }
        }
    }
}
