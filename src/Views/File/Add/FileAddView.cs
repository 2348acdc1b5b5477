/*
 * Dialog view for naming a new session. Bind points the text box's binding source at the model.
 * Both buttons report their DialogResult through DialogSubmitted, and the controller acts on it.
 */
using System;
using System.Windows.Forms;

using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.File.Add
{
    internal partial class FileAddView : ViewBase
    {
        #region Fields
        private static string FILE_NAME = "session.json";

        #endregion

        #region Events

        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        #endregion

        #region Properties

        internal FileAddModel Model => base.Model as FileAddModel;

        #endregion

        #region Constructors

        public FileAddView(FileAddModel model, ViewAreaTypes areaType) : base(model,areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        internal override void Bind()
        {
            base.Bind();
            // The designer set this source to the FileAddModel type; here the live model instance
            // replaces it.
            this.addNewProjectBindingSource.DataSource = Model;
        }

        #endregion

        #region Event Handlers

        private void dialogResultButton_Click(object sender, System.EventArgs e)
        {
            // Cancel and Create share this handler, and each supplies its own DialogResult; a
            // sender that is not a button is ignored.
            if (!(sender is IButtonControl button))
            {
                return;
            }

            this.DialogSubmitted?.Invoke(this, new DialogResultEventArgs(button.DialogResult));

        }

        #endregion

    }
}
