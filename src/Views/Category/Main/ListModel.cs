/*
 * Holds one entry of the category screen's list selector: a name whose setter raises a change
 * notification with the old and new values only when the name actually changes.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Views.Category.Main.Validators;
using System.ComponentModel;
using System.Diagnostics;

namespace BeltaFen.Desktop.Views.Category.Main
{
    [Validator(typeof(ListModelValidator))]
    internal class ListModel : ModelBase
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        #endregion

        #region Public Properties

        public string Name
        {
            get => name;
            set
            {
                // String equality here is ordinal and case-sensitive, so a change of case alone
                // still raises a notification.
                if (object.Equals(name, value))
                    return;

                object oldValue = Name;
                name = value;
                object newValue = Name;

                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        #endregion
    }
}
