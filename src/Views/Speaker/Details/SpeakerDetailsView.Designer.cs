using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Speaker.Details
{
    partial class SpeakerDetailsView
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
            System.Windows.Forms.Label nameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeakerDetailsView));
            this.lbTitle = new System.Windows.Forms.Label();
            this.fieldsPanel = new System.Windows.Forms.Panel();
            this.lbNumpad = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.colorButton = new System.Windows.Forms.Button();
            this.defaultTextBox = new System.Windows.Forms.TextBox();
            this.speakerDetailsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.actionsPanel = new System.Windows.Forms.Panel();
            this.deleteButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.updateButton = new System.Windows.Forms.Button();
            this.defaultColorDialog = new System.Windows.Forms.ColorDialog();
            this.audienceColorDialog = new System.Windows.Forms.ColorDialog();
            this.oldName = new System.Windows.Forms.Label();
            nameLabel = new System.Windows.Forms.Label();
            this.fieldsPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speakerDetailsBindingSource)).BeginInit();
            this.actionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // fieldsPanel
            // 
            this.fieldsPanel.Controls.Add(this.lbNumpad);
            this.fieldsPanel.Controls.Add(this.panel1);
            this.fieldsPanel.Controls.Add(nameLabel);
            resources.ApplyResources(this.fieldsPanel, "fieldsPanel");
            this.fieldsPanel.Name = "fieldsPanel";
            // 
            // lbNumpad
            // 
            resources.ApplyResources(this.lbNumpad, "lbNumpad");
            this.lbNumpad.Name = "lbNumpad";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.colorButton);
            this.panel1.Controls.Add(this.defaultTextBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // colorButton
            // 
            resources.ApplyResources(this.colorButton, "colorButton");
            this.colorButton.BackColor = System.Drawing.Color.Yellow;
            this.colorButton.Name = "colorButton";
            this.colorButton.UseVisualStyleBackColor = false;
            this.colorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // defaultTextBox
            // 
            this.defaultTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.speakerDetailsBindingSource, "Name", true));
            resources.ApplyResources(this.defaultTextBox, "defaultTextBox");
            this.defaultTextBox.Name = "defaultTextBox";
            // 
            // speakerDetailsBindingSource
            // 
            this.speakerDetailsBindingSource.DataSource = typeof(SpeakerDetailsModel);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // actionsPanel
            // 
            resources.ApplyResources(this.actionsPanel, "actionsPanel");
            this.actionsPanel.Controls.Add(this.deleteButton);
            this.actionsPanel.Controls.Add(this.cancelButton);
            this.actionsPanel.Controls.Add(this.updateButton);
            this.actionsPanel.Name = "actionsPanel";
            // 
            // deleteButton
            // 
            this.deleteButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.updateButton, "updateButton");
            this.updateButton.Name = "updateButton";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // oldName
            // 
            resources.ApplyResources(this.oldName, "oldName");
            this.oldName.Name = "oldName";
            // 
            // SpeakerDetailsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.oldName);
            this.Controls.Add(this.actionsPanel);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.lbTitle);
            this.Name = "SpeakerDetailsView";
            this.fieldsPanel.ResumeLayout(false);
            this.fieldsPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speakerDetailsBindingSource)).EndInit();
            this.actionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel fieldsPanel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private Button colorButton;
        private System.Windows.Forms.TextBox defaultTextBox;
        private System.Windows.Forms.Panel actionsPanel;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button updateButton;
        private ColorDialog defaultColorDialog;
        private ColorDialog audienceColorDialog;
        private System.Windows.Forms.BindingSource speakerDetailsBindingSource;
        private System.Windows.Forms.Label oldName;
        private System.Windows.Forms.Label lbNumpad;
    }
}
