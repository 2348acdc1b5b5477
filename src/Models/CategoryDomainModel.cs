/*
 * Named category that owns its own reminder and override collections. Each collection is replaced
 * only through a setter that skips an equal value and otherwise reports the old and new
 * collection.
 */
using System;

namespace BeltaFen.Desktop.Models
{
    internal class CategoryDomainModel : NamedDomainModel
    {
        private ReminderCollectionDomainModel reminders;
        public ReminderCollectionDomainModel Reminders
        {
            get { return this.reminders; }
            set
            {
                // object.Equals handles nulls first, so assigning null over null is skipped and
                // the first real collection counts as a change.
                if (object.Equals(this.reminders, value))
                    return;

                var previous = this.Reminders;
                this.reminders = value;
                var current = this.Reminders;

                this.OnPropertyChanged(nameof(this.Reminders), previous, current);
            }
        }
        private OverrideCollectionDomainModel overrides;
        public OverrideCollectionDomainModel Overrides
        {
            get { return this.overrides; }
            set
            {
                if (object.Equals(this.overrides, value))
                    return;

                var previous = this.Overrides;
                this.overrides = value;
                var current = this.Overrides;

                this.OnPropertyChanged(nameof(this.Overrides), previous, current);
            }
        }

        public CategoryDomainModel(string name) : base()
        {
            // Both collections start non-null. Because the fields begin null, each assignment here
            // reports a change from null.
            this.Name = name;
            this.Reminders = new ReminderCollectionDomainModel();
            this.Overrides = new OverrideCollectionDomainModel();
        }
    }
}
