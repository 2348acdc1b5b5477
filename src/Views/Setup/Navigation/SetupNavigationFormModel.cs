/*
 * Wraps a setup navigation model together with the Windows Forms form that hosts it. The
 * constructor records the form and takes over the active keyboard, domain model, keyboards, lists,
 * screens and monitor statuses from an existing SetupNavigationModel. Changes to ParentForm are
 * reported through the inherited change notification.
 */
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    internal class SetupNavigationFormModel : SetupNavigationModel
    {
        #region Fields

        private Form parentForm;

        #endregion Fields

        #region Properties

        internal Form ParentForm
        {
            get
            {
                return parentForm;
            }
            set
            {
                // Assigning a form that is equal to the current one returns early, so no change
                // notification is raised.
                if (object.Equals(parentForm, value))
                {
                    return;
                }

                object oldValue = ParentForm;
                parentForm = value;
                object newValue = ParentForm;

                OnPropertyChanged(nameof(ParentForm), oldValue, newValue);
            }
        }

        #endregion Properties

        #region Constructors

        internal SetupNavigationFormModel(SetupNavigationModel setupNavigationModel, Form parentForm)
        {
            // The form is assigned before the source model is read, so a null setupNavigationModel
            // fails on the next line after ParentForm is already set.
            ParentForm = parentForm;
            ActiveKeyboard = setupNavigationModel.ActiveKeyboard;
            DomainModel = setupNavigationModel.DomainModel;
            Keyboards = setupNavigationModel.Keyboards;
            Lists = setupNavigationModel.Lists;
            Screens = setupNavigationModel.Screens;
            MonitorStatuses = setupNavigationModel.MonitorStatuses;
        }

        #endregion Constructors
    }
}
