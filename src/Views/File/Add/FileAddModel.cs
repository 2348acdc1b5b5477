/*
 * Bindable model for the new-session dialog. Name holds the typed name and DomainModel holds the
 * session the dialog was opened on. The Validator attribute ties the model to
 * FileAddModelValidator, whose result the controller reads through IsValid. Each setter raises a
 * change notification only when the value actually changes.
 */
using System.Diagnostics;

using BeltaFen.Desktop.Models;
using System;
using System.Windows.Forms;

using FluentValidation;
using FluentValidation.Attributes;

namespace BeltaFen.Desktop.Views.File.Add
{
    [Validator(typeof(FileAddModelValidator))]
    internal class FileAddModel:ModelBase
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SessionDomainModel domainModel;

        #endregion

        #region Properties

        public string Name
        {
            get => name;
            set
            {
                // The comparison is ordinal, so changing "demo" to "Demo" counts as a change and
                // raises a notification.
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                var oldValue = Name;
                name = value;
                var newValue = Name;
                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        public SessionDomainModel DomainModel
        {
            get => domainModel;
            set
            {
                // Static Equals accepts null on either side, so clearing or first setting the
                // value needs no extra check.
                if (Equals(domainModel, value)) return;
                var oldValue = DomainModel;
                domainModel = value;
                var newValue = DomainModel;
                OnPropertyChanged(nameof(DomainModel), oldValue, newValue);
            }
        }

        #endregion

        #region Static Methods

        internal static FileAddModel FromDomainModel()
        {
            var session = ApplicationContext.Instance.MainController.Session;
            // Name is left null, so validation fails until the user types a name.
            return new FileAddModel() { DomainModel = session };
        }

        #endregion

    }
}
