/*
 * Base for models identified by a string name. The Name setter skips an ordinal-equal value and
 * otherwise reports the old and new name.
 */
using System;

namespace BeltaFen.Desktop.Models
{
    internal class NamedDomainModel : DomainModelBase
    {
        private string name;
        public string Name
        {
            get { return this.name; }
            set
            {
                if (String.Equals(this.name, value, StringComparison.Ordinal))
                    return;

                var previous = this.Name;
                this.name = value;
                var current = this.Name;

                this.OnPropertyChanged(nameof(this.Name), previous, current);
            }
        }
    }
}
