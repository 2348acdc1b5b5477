/*
 * List-creation form with a name text box and Create and Cancel buttons. The text box is bound to
 * the binding source's Name against the model type, and Bind later attaches the live
 * ListCreateModel. Both buttons share one click handler, which raises DialogSubmitted with that
 * button's DialogResult. The text box is a local in InitializeComponent rather than a field, so
 * after setup it is reachable only through the controls tree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.List.Create
{
    internal class ListCreateView : ViewBase
    {
        #region Nested Types

        #region Components

        private Label lbTitle;
        private Button createButton;
        private Button cancelButton;
        private BindingSource listCreateModelBindingSource;
        private Panel actionsPanel;
        private Panel fieldsPanel;
        private IContainer components = null;

        #endregion

        #endregion


        #region Events

        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        #endregion


        #region Properties

        /// <summary>
        /// The cast yields null if the base model is not a ListCreateModel.
        /// </summary>
        internal new ListCreateModel Model => base.Model as ListCreateModel;

        #endregion


        public ListCreateView(ListCreateModel model, ViewAreaTypes areaType) :
            base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Must run after construction; until then the binding source holds only the model type and
        /// edits reach no model.
        /// </summary>
        internal override void Bind()
        {
            base.Bind();

            this.listCreateModelBindingSource.DataSource = this.Model;
        }
        #region Event Handlers

        /// <summary>
        /// OK comes from Create and Cancel from Cancel, as set in InitializeComponent.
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
        /// The components container owns the binding source and releases it here.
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
        /// Layout and strings come from resources; the binding source gets a type here and the live
        /// model in Bind.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListCreateView));
            this.listCreateModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lbTitle = new System.Windows.Forms.Label();
            this.createButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.actionsPanel = new System.Windows.Forms.Panel();
            this.fieldsPanel = new System.Windows.Forms.Panel();
            nameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox nameTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.listCreateModelBindingSource)).BeginInit();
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
            nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.listCreateModelBindingSource, "Name", true));
            resources.ApplyResources(nameTextBox, "nameTextBox");
            nameTextBox.Name = "nameTextBox";
            // 
            // listCreateModelBindingSource
            // 
            this.listCreateModelBindingSource.DataSource = typeof(ListCreateModel);
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // createButton
            // 
            this.createButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.createButton, "createButton");
            this.createButton.Name = "createButton";
            this.createButton.UseVisualStyleBackColor = true;
            this.createButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.dialogResultButton_Click);
            // 
            // actionsPanel
            // 
            resources.ApplyResources(this.actionsPanel, "actionsPanel");
            this.actionsPanel.Controls.Add(this.cancelButton);
            this.actionsPanel.Controls.Add(this.createButton);
            this.actionsPanel.Name = "actionsPanel";
            // 
            // fieldsPanel
            // 
            resources.ApplyResources(this.fieldsPanel, "fieldsPanel");
            this.fieldsPanel.Controls.Add(nameTextBox);
            this.fieldsPanel.Controls.Add(nameLabel);
            this.fieldsPanel.Name = "fieldsPanel";
            // 
            // ListCreateView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionsPanel);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.lbTitle);
            this.Name = "ListCreateView";
            ((System.ComponentModel.ISupportInitialize)(this.listCreateModelBindingSource)).EndInit();
            this.actionsPanel.ResumeLayout(false);
            this.fieldsPanel.ResumeLayout(false);
            this.fieldsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
