/*
 * Dialog view for renaming the session. Bind points the text box's binding source at the model.
 * Both buttons report their DialogResult through DialogSubmitted, and the controller handles it.
 */
using System;
using System.Windows.Forms;

using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.File.Edit
{
    internal partial class FileEditSessionNameView : ViewBase
    {
        #region Fields

        #endregion

        #region Events

        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        #endregion

        #region Properties

        internal FileEditSessionNameModel Model => base.Model as FileEditSessionNameModel;

        #endregion

        #region Constructors

        public FileEditSessionNameView(FileEditSessionNameModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        internal override void Bind()
        {
            base.Bind();
            // The designer set this source to the model type; here the live model instance
            // replaces it.
            this.editSessionNameBindingSource.DataSource = Model;
        }
        #endregion

        #region Event Handlers

        private void dialogResultButton_Click(object sender, System.EventArgs e)
        {
            // Cancel and Update share this handler, each with its own DialogResult; a sender that
            // is not a button is ignored.
            if (!(sender is IButtonControl button))
            {
                return;
            }

            this.DialogSubmitted?.Invoke(this, new DialogResultEventArgs(button.DialogResult));

        }

        #endregion

    }
}
