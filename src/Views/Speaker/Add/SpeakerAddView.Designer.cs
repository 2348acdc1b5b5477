using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Speaker.Add
{
    partial class SpeakerAddView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeakerAddView));
            this.lbTitle = new System.Windows.Forms.Label();
            this.fieldsPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.colorButton = new System.Windows.Forms.Button();
            this.defaultTextBox = new System.Windows.Forms.TextBox();
            this.addSpeakerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.audienceColorButton = new System.Windows.Forms.Button();
            this.audienceTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.defaultColorDialog = new System.Windows.Forms.ColorDialog();
            this.audienceColorDialog = new System.Windows.Forms.ColorDialog();
            this.actionsPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.createButton = new System.Windows.Forms.Button();
            nameLabel = new System.Windows.Forms.Label();
            this.fieldsPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addSpeakerBindingSource)).BeginInit();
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
            this.fieldsPanel.Controls.Add(this.panel1);
            this.fieldsPanel.Controls.Add(nameLabel);
            resources.ApplyResources(this.fieldsPanel, "fieldsPanel");
            this.fieldsPanel.Name = "fieldsPanel";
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
            this.defaultTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.addSpeakerBindingSource, "Name", true));
            resources.ApplyResources(this.defaultTextBox, "defaultTextBox");
            this.defaultTextBox.Name = "defaultTextBox";
            // 
            // addSpeakerBindingSource
            // 
            this.addSpeakerBindingSource.DataSource = typeof(SpeakerAddModel);
            // 
            // audienceColorButton
            // 
            resources.ApplyResources(this.audienceColorButton, "audienceColorButton");
            this.audienceColorButton.BackColor = System.Drawing.Color.Yellow;
            this.audienceColorButton.Name = "audienceColorButton";
            this.audienceColorButton.UseVisualStyleBackColor = false;
            this.audienceColorButton.Click += new System.EventHandler(this.AudienceColorButton_Click);
            // 
            // audienceTextBox
            // 
            this.audienceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.addSpeakerBindingSource, "AudienceName", true));
            resources.ApplyResources(this.audienceTextBox, "audienceTextBox");
            this.audienceTextBox.Name = "audienceTextBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // actionsPanel
            // 
            resources.ApplyResources(this.actionsPanel, "actionsPanel");
            this.actionsPanel.Controls.Add(this.cancelButton);
            this.actionsPanel.Controls.Add(this.createButton);
            this.actionsPanel.Name = "actionsPanel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // createButton
            // 
            this.createButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.createButton, "createButton");
            this.createButton.Name = "createButton";
            this.createButton.UseVisualStyleBackColor = true;
            this.createButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // SpeakerAddView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionsPanel);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.lbTitle);
            this.Name = "SpeakerAddView";
            this.fieldsPanel.ResumeLayout(false);
            this.fieldsPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addSpeakerBindingSource)).EndInit();
            this.actionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel fieldsPanel;
        private System.Windows.Forms.TextBox audienceTextBox;
        private System.Windows.Forms.TextBox defaultTextBox;
        private ColorDialog defaultColorDialog;
        private ColorDialog audienceColorDialog;
        private Button audienceColorButton;
        private Button colorButton;
        private System.Windows.Forms.BindingSource addSpeakerBindingSource;
        private System.Windows.Forms.Panel actionsPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button createButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
    }
}
