/*
 * Panel of file actions that turns each button click into an event for whoever listens. Save,
 * save-as-text and export show their save dialog here and raise their event only on OK, passing
 * the chosen file name. Open and import pass their OpenFileDialog on without showing it. New
 * project and edit name carry no data. Bind attaches the model, re-reads the session-name label
 * whenever the model changes and sets the label's tooltip.
 */
using System;
using System.Windows.Forms;

using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.File.Navigation
{
    internal partial class FileNavigationView : ViewBase
    {
        #region Fields
        #endregion

        #region Events

        internal event EventHandler<ControllerActionEventArgs> NewProjectActivated;

        internal event EventHandler<ControllerActionEventArgs> EditSessionNameActivated;

        /// <summary>
        /// Carries the file name chosen in the save dialog.
        /// </summary>
        internal event EventHandler<ObjectIdentifierEventArgs> SaveProjectActivated;

        internal event EventHandler<ObjectIdentifierEventArgs> SaveProjectAsTextActivated;

        /// <summary>
        /// Raised by the export-project button with the file name chosen in
        /// saveFileDialogExportSettings.
        /// </summary>
        internal event EventHandler<ObjectIdentifierEventArgs> ExportSettingsActivated;

        /// <summary>
        /// Raised by the import-project button; the argument holds the dialog itself, not a chosen
        /// file.
        /// </summary>
        internal event EventHandler<OpenFileDialogEventArgs> ImportSettingsActivated;

        internal event EventHandler<OpenFileDialogEventArgs> OpenProjectActivated;

        #endregion

        #region Properties
        internal FileNavigationModel Model => base.Model as FileNavigationModel;

        #endregion

        #region Constructors

        internal FileNavigationView(FileNavigationModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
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
            this.fileNavigationModelBindingSource.DataSource = Model;
            // Under Mono a bound label does not follow its model's changes; it reads them again.
            Model.PropertyChanged += (sender, e) => this.labelSessionName.DataBindings[0].ReadValue();

            // The tooltip shows the label text as it is at bind time; the PropertyChanged handler
            // above re-reads only the label.
            this.sessionNameToolTip.SetToolTip(this.labelSessionName, labelSessionName.Text);
        }

        #endregion

        #region Event Handlers

        private void BtnNewProject_Click(object sender, System.EventArgs e)
        {
            NewProjectActivated?.Invoke(this, new ControllerActionEventArgs());
        }

        private void BtnSaveProject_Click(object sender, System.EventArgs e)
        {
            // If the dialog is cancelled, no event is raised.
            if (saveFileDialogSaveProject.ShowDialog() == DialogResult.OK)
            {
                SaveProjectActivated?.Invoke(this, new ObjectIdentifierEventArgs(saveFileDialogSaveProject.FileName));
            }
        }

        private void BtnSaveAsText_Click(object sender, System.EventArgs e)
        {
            if (saveFileDialogSaveAsText.ShowDialog() == DialogResult.OK)
            {
                SaveProjectAsTextActivated?.Invoke(this, new ObjectIdentifierEventArgs(saveFileDialogSaveAsText.FileName));
            }
        }

        private void BtnImportProject_Click(object sender, System.EventArgs e)
        {
            // Nothing here shows the dialog or checks its result.
            ImportSettingsActivated?.Invoke(this, new OpenFileDialogEventArgs(openFileDialogImportSettings));
        }

        private void BtnExportProject_Click(object sender, System.EventArgs e)
        {
            if (saveFileDialogExportSettings.ShowDialog() == DialogResult.OK)
            {
                ExportSettingsActivated?.Invoke(this, new ObjectIdentifierEventArgs(saveFileDialogExportSettings.FileName));
            }
        }


        private void BtnOpenProject_Click(object sender, System.EventArgs e)
        {
            // The dialog is handed over without being shown.
            OpenProjectActivated?.Invoke(this, new OpenFileDialogEventArgs(this.openFileDialogOpenProject));
        }

        private void BtnEditSessionName_Click(object sender, System.EventArgs e)
        {
            // Raised with an empty argument.
            this.EditSessionNameActivated.Invoke(this, new ControllerActionEventArgs());
        }

        #endregion
    }
}
