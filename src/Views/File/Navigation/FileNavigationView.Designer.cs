namespace BeltaFen.Desktop.Views.File.Navigation
{
    internal partial class FileNavigationView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileNavigationView));
            this.lbTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExportProject = new System.Windows.Forms.Button();
            this.btnImportProject = new System.Windows.Forms.Button();
            this.labelApplicationSettings = new System.Windows.Forms.Label();
            this.btnSaveAsText = new System.Windows.Forms.Button();
            this.btnOpenProject = new System.Windows.Forms.Button();
            this.btnSaveProject = new System.Windows.Forms.Button();
            this.btnNewProject = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnEditSessionName = new System.Windows.Forms.Button();
            this.labelSessionName = new System.Windows.Forms.Label();
            this.fileNavigationModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelProjectSession = new System.Windows.Forms.Label();
            this.saveFileDialogSaveProject = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogSaveAsText = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogOpenProject = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogExportProject = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogImportSettings = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogExportSettings = new System.Windows.Forms.SaveFileDialog();
            this.sessionNameToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileNavigationModelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnExportProject);
            this.panel1.Controls.Add(this.btnImportProject);
            this.panel1.Controls.Add(this.labelApplicationSettings);
            this.panel1.Controls.Add(this.btnSaveAsText);
            this.panel1.Controls.Add(this.btnOpenProject);
            this.panel1.Controls.Add(this.btnSaveProject);
            this.panel1.Controls.Add(this.btnNewProject);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.labelProjectSession);
            this.panel1.Name = "panel1";
            // 
            // btnExportProject
            // 
            resources.ApplyResources(this.btnExportProject, "btnExportProject");
            this.btnExportProject.Name = "btnExportProject";
            this.btnExportProject.UseVisualStyleBackColor = true;
            this.btnExportProject.Click += new System.EventHandler(this.BtnExportProject_Click);
            // 
            // btnImportProject
            // 
            resources.ApplyResources(this.btnImportProject, "btnImportProject");
            this.btnImportProject.Name = "btnImportProject";
            this.btnImportProject.UseVisualStyleBackColor = true;
            this.btnImportProject.Click += new System.EventHandler(this.BtnImportProject_Click);
            // 
            // labelApplicationSettings
            // 
            resources.ApplyResources(this.labelApplicationSettings, "labelApplicationSettings");
            this.labelApplicationSettings.Name = "labelApplicationSettings";
            // 
            // btnSaveAsText
            // 
            resources.ApplyResources(this.btnSaveAsText, "btnSaveAsText");
            this.btnSaveAsText.Name = "btnSaveAsText";
            this.btnSaveAsText.UseVisualStyleBackColor = true;
            this.btnSaveAsText.Click += new System.EventHandler(this.BtnSaveAsText_Click);
            // 
            // btnOpenProject
            // 
            resources.ApplyResources(this.btnOpenProject, "btnOpenProject");
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.UseVisualStyleBackColor = true;
            this.btnOpenProject.Click += new System.EventHandler(this.BtnOpenProject_Click);
            // 
            // btnSaveProject
            // 
            resources.ApplyResources(this.btnSaveProject, "btnSaveProject");
            this.btnSaveProject.Name = "btnSaveProject";
            this.btnSaveProject.UseVisualStyleBackColor = true;
            this.btnSaveProject.Click += new System.EventHandler(this.BtnSaveProject_Click);
            // 
            // btnNewProject
            // 
            resources.ApplyResources(this.btnNewProject, "btnNewProject");
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.UseVisualStyleBackColor = true;
            this.btnNewProject.Click += new System.EventHandler(this.BtnNewProject_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnEditSessionName);
            this.panel2.Controls.Add(this.labelSessionName);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnEditSessionName
            // 
            resources.ApplyResources(this.btnEditSessionName, "btnEditSessionName");
            this.btnEditSessionName.Name = "btnEditSessionName";
            this.btnEditSessionName.UseVisualStyleBackColor = true;
            this.btnEditSessionName.Click += new System.EventHandler(this.BtnEditSessionName_Click);
            // 
            // labelSessionName
            // 
            resources.ApplyResources(this.labelSessionName, "labelSessionName");
            this.labelSessionName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fileNavigationModelBindingSource, "Name", true));
            this.labelSessionName.Name = "labelSessionName";
            // 
            // fileNavigationModelBindingSource
            // 
            this.fileNavigationModelBindingSource.DataSource = typeof(FileNavigationModel);
            // 
            // labelProjectSession
            // 
            resources.ApplyResources(this.labelProjectSession, "labelProjectSession");
            this.labelProjectSession.Name = "labelProjectSession";
            // 
            // saveFileDialogSaveProject
            // 
            resources.ApplyResources(this.saveFileDialogSaveProject, "saveFileDialogSaveProject");
            // 
            // saveFileDialogSaveAsText
            // 
            resources.ApplyResources(this.saveFileDialogSaveAsText, "saveFileDialogSaveAsText");
            // 
            // openFileDialogOpenProject
            // 
            this.openFileDialogOpenProject.FileName = "openFileDialogOpenProject";
            resources.ApplyResources(this.openFileDialogOpenProject, "openFileDialogOpenProject");
            // 
            // saveFileDialogExportProject
            // 
            resources.ApplyResources(this.saveFileDialogExportProject, "saveFileDialogExportProject");
            // 
            // openFileDialogImportSettings
            // 
            resources.ApplyResources(this.openFileDialogImportSettings, "openFileDialogImportSettings");
            // 
            // saveFileDialogExportSettings
            // 
            resources.ApplyResources(this.saveFileDialogExportSettings, "saveFileDialogExportSettings");
            // 
            // FileNavigationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbTitle);
            this.Name = "FileNavigationView";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileNavigationModelBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SaveFileDialog saveFileDialogSaveProject;
        private System.Windows.Forms.SaveFileDialog saveFileDialogSaveAsText;
        private System.Windows.Forms.OpenFileDialog openFileDialogOpenProject;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExportProject;
        private System.Windows.Forms.OpenFileDialog openFileDialogImportSettings;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExportSettings;
        private System.Windows.Forms.Label labelProjectSession;
        private System.Windows.Forms.BindingSource fileNavigationModelBindingSource;
        private System.Windows.Forms.Button btnExportProject;
        private System.Windows.Forms.Button btnImportProject;
        private System.Windows.Forms.Label labelApplicationSettings;
        private System.Windows.Forms.Button btnSaveAsText;
        private System.Windows.Forms.Button btnOpenProject;
        private System.Windows.Forms.Button btnSaveProject;
        private System.Windows.Forms.Button btnNewProject;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnEditSessionName;
        private System.Windows.Forms.Label labelSessionName;
        private System.Windows.Forms.ToolTip sessionNameToolTip;
    }
}
