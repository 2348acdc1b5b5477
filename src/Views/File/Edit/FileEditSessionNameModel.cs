/*
 * Bindable model for the rename dialog. It is seeded from MainController's session, so the text
 * box starts with the current name. Name and DomainModel raise change notifications only when the
 * value actually changes. FileEditSessionNameModelValidator is attached through the Validator
 * attribute.
 */
using System.Diagnostics;

using BeltaFen.Desktop.Models;
using System;
using System.Windows.Forms;

using FluentValidation;
using FluentValidation.Attributes;

namespace BeltaFen.Desktop.Views.File.Edit
{
    [Validator(typeof(FileEditSessionNameModelValidator))]
    internal class FileEditSessionNameModel:ModelBase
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
                // The comparison is ordinal, so renaming "demo" to "Demo" counts as a change.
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
                // Static Equals accepts null on either side.
                if (Equals(domainModel, value)) return;
                var oldValue = DomainModel;
                domainModel = value;
                var newValue = DomainModel;
                OnPropertyChanged(nameof(DomainModel), oldValue, newValue);
            }
        }

        #endregion

        #region Static Methods

        internal static FileEditSessionNameModel FromDomainModel()
        {
            var session = ApplicationContext.Instance.MainController.Session;

            // Unlike the new-session model, Name starts as the session's current name, so an
            // unchanged name passes validation.
            return new FileEditSessionNameModel() { Name = session.SessionName, DomainModel = session };
        }

        #endregion

    }
}
