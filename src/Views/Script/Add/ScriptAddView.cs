/*
 * Dialog that edits the model's Name through a text box bound to a BindingSource. The create and
 * cancel buttons share one click handler, which reports the button's DialogResult (OK or Cancel)
 * through DialogSubmitted. The view does not validate or close itself; the subscribing controller
 * does that. Bind swaps the source's design-time type for the live model.
 */
using System.Windows.Forms;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.Script.Add
{
    internal class ScriptAddView : ViewBase
    {
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel fieldsPanel;
        private System.Windows.Forms.Panel actionsPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button createButton;
        /// <summary>
        /// Set to the ScriptAddModel type in InitializeComponent and to the real model in Bind.
        /// </summary>
        private System.Windows.Forms.BindingSource scriptCreateModelBindingSource;

        internal event System.EventHandler<DialogResultEventArgs>? DialogSubmitted;

        internal ScriptAddModel? Model
        {
            get => base.Model as ScriptAddModel;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ScriptAddView(ScriptAddModel model, ViewAreaTypes areaType) : base(model, areaType)
        {
            InitializeComponent();
        }

		internal override void Bind()
		{
			base.Bind();

			// Until this runs, the text box is bound only to the type, so edits do not reach the
			// model.
			scriptCreateModelBindingSource.DataSource = Model;
		}

		private void DialogResultButton_Click(object sender, System.EventArgs e)
        {
            // Only button senders carry a DialogResult, so other senders are ignored.
            if (sender is not IButtonControl control)
            {
                return;
            }

            DialogSubmitted?.Invoke(this, new(control.DialogResult));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The binding source is created inside components, so disposing components also
            // disposes it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.TextBox nameTextBox;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptAddView));
            scriptCreateModelBindingSource = new System.Windows.Forms.BindingSource(components);
            lbTitle = new System.Windows.Forms.Label();
            fieldsPanel = new System.Windows.Forms.Panel();
            actionsPanel = new System.Windows.Forms.Panel();
            cancelButton = new System.Windows.Forms.Button();
            createButton = new System.Windows.Forms.Button();
            nameTextBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label nameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)scriptCreateModelBindingSource).BeginInit();
            fieldsPanel.SuspendLayout();
            actionsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // nameTextBox
            // 
            nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", scriptCreateModelBindingSource, "Name", true));
            resources.ApplyResources(nameTextBox, "nameTextBox");
            nameTextBox.Name = "nameTextBox";
            // 
            // scriptCreateModelBindingSource
            // 
            scriptCreateModelBindingSource.DataSource = typeof(ScriptAddModel);
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // lbTitle
            // 
            resources.ApplyResources(lbTitle, "lbTitle");
            lbTitle.Name = "lbTitle";
            // 
            // fieldsPanel
            // 
            resources.ApplyResources(fieldsPanel, "fieldsPanel");
            fieldsPanel.Controls.Add(nameTextBox);
            fieldsPanel.Controls.Add(nameLabel);
            fieldsPanel.Name = "fieldsPanel";
            // 
            // actionsPanel
            // 
            resources.ApplyResources(actionsPanel, "actionsPanel");
            actionsPanel.Controls.Add(cancelButton);
            actionsPanel.Controls.Add(createButton);
            actionsPanel.Name = "actionsPanel";
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += DialogResultButton_Click;
            // 
            // createButton
            // 
            createButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(createButton, "createButton");
            createButton.Name = "createButton";
            createButton.UseVisualStyleBackColor = true;
            createButton.Click += DialogResultButton_Click;
            // 
            // ScriptAddView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(actionsPanel);
            Controls.Add(fieldsPanel);
            Controls.Add(lbTitle);
            Name = "ScriptAddView";
            ((System.ComponentModel.ISupportInitialize)scriptCreateModelBindingSource).EndInit();
            fieldsPanel.ResumeLayout(false);
            fieldsPanel.PerformLayout();
            actionsPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
