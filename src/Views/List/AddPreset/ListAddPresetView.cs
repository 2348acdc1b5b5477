/*
 * Add-preset form with a name text box and Create and Cancel buttons. InitializeComponent binds
 * the text box's Text to the binding source's Name, using only the model type; Bind then supplies
 * the live model. Both buttons share one click handler, which raises DialogSubmitted carrying that
 * button's DialogResult, OK for Create and Cancel for Cancel. What the result means is left to
 * whoever subscribes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BeltaFen.Desktop.Views.EventArgs;


namespace BeltaFen.Desktop.Views.List.AddPreset
{
    internal class ListAddPresetView : ViewBase
    {
        #region Nested Types

        #region Components

        private Panel actionsPanel;
        private Button cancelButton;
        private Button createButton;
        private Panel fieldsPanel;
        private Label lbTitle;
        private BindingSource listAddPresetBindingSource;
        private TextBox nameTextBox;
        private IContainer components = null;

        #endregion

        #endregion


        #region Events
        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        #endregion


        #region Properties

        /// <summary>
        /// The cast yields null if the base model is some other type.
        /// </summary>
        internal new ListAddPresetModel Model => base.Model as ListAddPresetModel;

        #endregion


        public ListAddPresetView(ListAddPresetModel model, ViewAreaTypes areaType) :
            base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Replaces the design-time type set in InitializeComponent with the real model instance,
        /// so the text box reads and writes its Name.
        /// </summary>
        internal override void Bind()
        {
            base.Bind();

            this.listAddPresetBindingSource.DataSource = this.Model;
        }


        #region Event Handlers

        /// <summary>
        /// Any IButtonControl works; its DialogResult becomes the event data, so a new button needs
        /// only its DialogResult set and this handler attached.
        /// </summary>
        private void dialogResultButton_Click(object sender, System.EventArgs e)
        {
            if (sender is IButtonControl button)
            {
                this.DialogSubmitted?.Invoke(this, new DialogResultEventArgs(button.DialogResult));
            }
        }

        #endregion

        /// <summary>
        /// The components container owns the binding source, so disposing it releases that too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the view's resources. The binding uses formatting and starts
        /// against the model type until Bind runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListAddPresetView));
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.listAddPresetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.actionsPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.createButton = new System.Windows.Forms.Button();
            this.fieldsPanel = new System.Windows.Forms.Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            nameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.listAddPresetBindingSource)).BeginInit();
            this.actionsPanel.SuspendLayout();
            this.fieldsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // nameTextBox
            // 
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.listAddPresetBindingSource, "Name", true));
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // listAddPresetBindingSource
            // 
            this.listAddPresetBindingSource.DataSource = typeof(ListAddPresetModel);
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
            // fieldsPanel
            // 
            resources.ApplyResources(this.fieldsPanel, "fieldsPanel");
            this.fieldsPanel.Controls.Add(this.nameTextBox);
            this.fieldsPanel.Controls.Add(nameLabel);
            this.fieldsPanel.Name = "fieldsPanel";
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // ListAddPresetView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionsPanel);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.lbTitle);
            this.Name = "ListAddPresetView";
            ((System.ComponentModel.ISupportInitialize)(this.listAddPresetBindingSource)).EndInit();
            this.actionsPanel.ResumeLayout(false);
            this.fieldsPanel.ResumeLayout(false);
            this.fieldsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
