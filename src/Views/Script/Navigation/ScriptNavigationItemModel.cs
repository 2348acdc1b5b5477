/*
 * Holds one row of the script list: a script's Id and Name. Each setter returns early when the
 * value is unchanged, comparing Name ordinally, so "abc" and "ABC" count as different. Otherwise
 * it stores the value and calls OnPropertyChanged with the property name and its old and new
 * values.
 */
using System;
using System.Runtime.CompilerServices;

namespace BeltaFen.Desktop.Views.Script.Navigation
{
    internal class ScriptNavigationItemModel : ModelBase
    {
        private int idField;
        private string nameField;

        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.idField == value))
                {
                    return;
                }
                int old = this.Id;
                this.idField = value;
                this.OnPropertyChanged(nameof(Id), old, Id);
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((string.Equals(this.nameField, value, StringComparison.Ordinal)))
                {
                    return;
                }
                object old = this.Name;
                this.nameField = value;
                this.OnPropertyChanged(nameof(Name), old, Name);
            }
        }
    }
}
