namespace BeltaFen.Desktop.Views.Speaker.Navigation
{
    partial class SpeakerNavigationView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeakerNavigationView));
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbMessage = new System.Windows.Forms.Label();
            this.pnlNewSpeaker = new System.Windows.Forms.Panel();
            this.btnCreateSpeaker = new System.Windows.Forms.Button();
            this.pnlCheckboxes = new System.Windows.Forms.Panel();
            this.cbShowForegroundColor = new System.Windows.Forms.CheckBox();
            this.cbShowSpeakerNameForCaptioners = new System.Windows.Forms.CheckBox();
            this.cbShowSpeakerName = new System.Windows.Forms.CheckBox();
            this.speakerButtonList = new ButtonList();
            this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.modelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlNewSpeaker.SuspendLayout();
            this.pnlCheckboxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // lbMessage
            // 
            this.lbMessage.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.modelBindingSource, "ShowInstructions", true));
            resources.ApplyResources(this.lbMessage, "lbMessage");
            this.lbMessage.Name = "lbMessage";
            // 
            // pnlNewSpeaker
            // 
            resources.ApplyResources(this.pnlNewSpeaker, "pnlNewSpeaker");
            this.pnlNewSpeaker.Controls.Add(this.btnCreateSpeaker);
            this.pnlNewSpeaker.Name = "pnlNewSpeaker";
            // 
            // btnCreateSpeaker
            // 
            resources.ApplyResources(this.btnCreateSpeaker, "btnCreateSpeaker");
            this.btnCreateSpeaker.Name = "btnCreateSpeaker";
            this.btnCreateSpeaker.UseVisualStyleBackColor = true;
            this.btnCreateSpeaker.Click += new System.EventHandler(this.BtnCreateSpeaker_Click);
            // 
            // pnlCheckboxes
            // 
            resources.ApplyResources(this.pnlCheckboxes, "pnlCheckboxes");
            this.pnlCheckboxes.Controls.Add(this.cbShowForegroundColor);
            this.pnlCheckboxes.Controls.Add(this.cbShowSpeakerNameForCaptioners);
            this.pnlCheckboxes.Controls.Add(this.cbShowSpeakerName);
            this.pnlCheckboxes.Name = "pnlCheckboxes";
            // 
            // cbShowForegroundColor
            // 
            resources.ApplyResources(this.cbShowForegroundColor, "cbShowForegroundColor");
            this.cbShowForegroundColor.Name = "cbShowForegroundColor";
            this.cbShowForegroundColor.UseVisualStyleBackColor = true;
            this.cbShowForegroundColor.CheckedChanged += new System.EventHandler(this.CbShowForegroundColor_CheckedChanged);
            // 
            // cbShowSpeakerNameForCaptioners
            // 
            resources.ApplyResources(this.cbShowSpeakerNameForCaptioners, "cbShowSpeakerNameForCaptioners");
            this.cbShowSpeakerNameForCaptioners.Name = "cbShowSpeakerNameForCaptioners";
            this.cbShowSpeakerNameForCaptioners.UseVisualStyleBackColor = true;
            this.cbShowSpeakerNameForCaptioners.CheckedChanged += new System.EventHandler(this.CbShowSpeakerNameForCaptioners_CheckedChanged);
            // 
            // cbShowSpeakerName
            // 
            resources.ApplyResources(this.cbShowSpeakerName, "cbShowSpeakerName");
            this.cbShowSpeakerName.Name = "cbShowSpeakerName";
            this.cbShowSpeakerName.UseVisualStyleBackColor = true;
            this.cbShowSpeakerName.CheckedChanged += new System.EventHandler(this.CbShowSpeakerName_CheckedChanged);
            // 
            // speakerButtonList
            // 
            resources.ApplyResources(this.speakerButtonList, "speakerButtonList");
            this.speakerButtonList.DataMember = "Name";
            this.speakerButtonList.DataSource = this.itemsBindingSource;
            this.speakerButtonList.Name = "speakerButtonList";
            // 
            // itemsBindingSource
            // 
            this.itemsBindingSource.DataSource = typeof(SpeakerNavigationItemModel);
            // 
            // modelBindingSource
            // 
            this.modelBindingSource.DataSource = typeof(SpeakerNavigationModel);
            // 
            // SpeakerNavigationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.speakerButtonList);
            this.Controls.Add(this.pnlCheckboxes);
            this.Controls.Add(this.pnlNewSpeaker);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbTitle);
            this.Name = "SpeakerNavigationView";
            this.pnlNewSpeaker.ResumeLayout(false);
            this.pnlCheckboxes.ResumeLayout(false);
            this.pnlCheckboxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.Panel pnlNewSpeaker;
        private System.Windows.Forms.Button btnCreateSpeaker;
        private System.Windows.Forms.Panel pnlCheckboxes;
        private System.Windows.Forms.CheckBox cbShowSpeakerName;
        private System.Windows.Forms.CheckBox cbShowSpeakerNameForCaptioners;
        private System.Windows.Forms.CheckBox cbShowForegroundColor;
        private ButtonList speakerButtonList;
        private System.Windows.Forms.BindingSource itemsBindingSource;
        private System.Windows.Forms.BindingSource modelBindingSource;
    }
}
