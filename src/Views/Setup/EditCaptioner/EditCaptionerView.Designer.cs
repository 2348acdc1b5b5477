namespace BeltaFen.Desktop.Views.Setup.EditCaptioner
{
    partial class EditCaptionerView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCaptionerView));
            this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            System.Windows.Forms.TextBox tbName;
            System.Windows.Forms.Label lbName;
            System.Windows.Forms.Label lbList;
            System.Windows.Forms.Label lbDefaultCaptioner;
            this.lbStatus = new System.Windows.Forms.Label();
            this.fieldsPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbDefaultCaptioner = new System.Windows.Forms.CheckBox();
            this.cmbStatuses = new System.Windows.Forms.ComboBox();
            this.statusesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmbLists = new System.Windows.Forms.ComboBox();
            this.listsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lbTitle = new System.Windows.Forms.Label();
            this.actionsPanel = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            tbName = new System.Windows.Forms.TextBox();
            lbName = new System.Windows.Forms.Label();
            lbList = new System.Windows.Forms.Label();
            lbDefaultCaptioner = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
            this.fieldsPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listsBindingSource)).BeginInit();
            this.actionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbName
            // 
            tbName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mainBindingSource, "Name", true));
            resources.ApplyResources(tbName, "tbName");
            tbName.Name = "tbName";
            // 
            // mainBindingSource
            // 
            this.mainBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.Setup.EditCaptioner.EditCaptionerModel);
            // 
            // lbName
            // 
            resources.ApplyResources(lbName, "lbName");
            lbName.Name = "lbName";
            // 
            // lbList
            // 
            resources.ApplyResources(lbList, "lbList");
            lbList.Name = "lbList";
            // 
            // lbDefaultCaptioner
            // 
            resources.ApplyResources(lbDefaultCaptioner, "lbDefaultCaptioner");
            lbDefaultCaptioner.Name = "lbDefaultCaptioner";
            // 
            // lbStatus
            // 
            resources.ApplyResources(this.lbStatus, "lbStatus");
            this.lbStatus.Name = "lbStatus";
            // 
            // fieldsPanel
            // 
            this.fieldsPanel.Controls.Add(this.panel1);
            this.fieldsPanel.Controls.Add(this.cmbStatuses);
            this.fieldsPanel.Controls.Add(this.lbStatus);
            this.fieldsPanel.Controls.Add(this.cmbLists);
            this.fieldsPanel.Controls.Add(lbList);
            this.fieldsPanel.Controls.Add(tbName);
            this.fieldsPanel.Controls.Add(lbName);
            resources.ApplyResources(this.fieldsPanel, "fieldsPanel");
            this.fieldsPanel.Name = "fieldsPanel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbDefaultCaptioner);
            this.panel1.Controls.Add(lbDefaultCaptioner);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // cbDefaultCaptioner
            // 
            resources.ApplyResources(this.cbDefaultCaptioner, "cbDefaultCaptioner");
            this.cbDefaultCaptioner.CausesValidation = false;
            // Mono throws on binding the bool to CheckState and CheckAlign, where Windows reports a format error: Checked alone is bound.
            this.cbDefaultCaptioner.DataBindings.Add(new System.Windows.Forms.Binding("Checked", mainBindingSource, "IsDefault", true));
            this.cbDefaultCaptioner.Name = "cbDefaultCaptioner";
            this.cbDefaultCaptioner.UseVisualStyleBackColor = true;
            this.cbDefaultCaptioner.CheckedChanged += new System.EventHandler(this.CbDefaultCaptioner_CheckedChanged);
            // 
            // cmbStatuses
            // 
            this.cmbStatuses.CausesValidation = false;
            this.cmbStatuses.DataSource = this.statusesBindingSource;
            resources.ApplyResources(this.cmbStatuses, "cmbStatuses");
            this.cmbStatuses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatuses.FormattingEnabled = true;
            this.cmbStatuses.Name = "cmbStatuses";
            this.cmbStatuses.SelectedIndexChanged += new System.EventHandler(this.CmbStatuses_SelectedIndexChanged);
            // 
            // statusesBindingSource
            // 
            this.statusesBindingSource.DataMember = "Statuses";
            this.statusesBindingSource.DataSource = this.mainBindingSource;
            // 
            // cmbLists
            // 
            this.cmbLists.CausesValidation = false;
            this.cmbLists.DataSource = this.listsBindingSource;
            resources.ApplyResources(this.cmbLists, "cmbLists");
            this.cmbLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLists.FormattingEnabled = true;
            this.cmbLists.Name = "cmbLists";
            this.cmbLists.SelectionChangeCommitted += new System.EventHandler(this.CmbLists_SelectionChangeCommitted);
            // 
            // listsBindingSource
            // 
            this.listsBindingSource.AllowNew = false;
            this.listsBindingSource.DataMember = "ListNames";
            this.listsBindingSource.DataSource = this.mainBindingSource;
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // actionsPanel
            // 
            resources.ApplyResources(this.actionsPanel, "actionsPanel");
            this.actionsPanel.Controls.Add(this.btnDelete);
            this.actionsPanel.Controls.Add(this.btnCancel);
            this.actionsPanel.Controls.Add(this.btnUpdate);
            this.actionsPanel.Name = "actionsPanel";
            // 
            // btnDelete
            // 
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.DialogResultButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.DialogResultButton_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.DialogResultButton_Click);
            // 
            // EditCaptionerView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionsPanel);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.lbTitle);
            this.Name = "EditCaptionerView";
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
            this.fieldsPanel.ResumeLayout(false);
            this.fieldsPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listsBindingSource)).EndInit();
            this.actionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel fieldsPanel;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel actionsPanel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbDefaultCaptioner;
        private System.Windows.Forms.ComboBox cmbStatuses;
        private System.Windows.Forms.ComboBox cmbLists;
        private System.Windows.Forms.BindingSource mainBindingSource;
        private System.Windows.Forms.BindingSource listsBindingSource;
        private System.Windows.Forms.BindingSource statusesBindingSource;
        private System.Windows.Forms.Label lbStatus;
    }
}
