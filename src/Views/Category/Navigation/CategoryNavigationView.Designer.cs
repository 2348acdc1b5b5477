namespace BeltaFen.Desktop.Views.Category.Navigation
{
    partial class CategoryNavigationView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryNavigationView));
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbMessage = new System.Windows.Forms.Label();
            this.pnlNewCategory = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCreateCategory = new System.Windows.Forms.Button();
            this.btnNavigationActions = new System.Windows.Forms.Button();
            this.categoryButtonList = new ButtonList();
            this.categoriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.modelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmsNavigation = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pnlNewCategory.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).BeginInit();
            this.cmsNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // lbMessage
            // 
            resources.ApplyResources(this.lbMessage, "lbMessage");
            this.lbMessage.Name = "lbMessage";
            // 
            // pnlNewCategory
            // 
            resources.ApplyResources(this.pnlNewCategory, "pnlNewCategory");
            this.pnlNewCategory.Controls.Add(this.panel1);
            this.pnlNewCategory.Name = "pnlNewCategory";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnCreateCategory);
            this.panel1.Controls.Add(this.btnNavigationActions);
            this.panel1.Name = "panel1";
            // 
            // btnCreateCategory
            // 
            resources.ApplyResources(this.btnCreateCategory, "btnCreateCategory");
            this.btnCreateCategory.Name = "btnCreateCategory";
            this.btnCreateCategory.UseVisualStyleBackColor = true;
            this.btnCreateCategory.Click += new System.EventHandler(this.BtnCreateCategory_Click);
            // 
            // btnNavigationActions
            // 
            resources.ApplyResources(this.btnNavigationActions, "btnNavigationActions");
            this.btnNavigationActions.Image = global::BeltaFen.Desktop.Properties.Resources.down_chevron;
            this.btnNavigationActions.Name = "btnNavigationActions";
            this.btnNavigationActions.UseVisualStyleBackColor = true;
            this.btnNavigationActions.Click += new System.EventHandler(this.BtnNavigationActions_Click);
            // 
            // categoryButtonList
            // 
            resources.ApplyResources(this.categoryButtonList, "categoryButtonList");
            this.categoryButtonList.DataMember = "Name";
            this.categoryButtonList.DataSource = this.categoriesBindingSource;
            this.categoryButtonList.Name = "categoryButtonList";
            this.categoriesBindingSource.DataMember = "Categories";
            this.categoriesBindingSource.DataSource = this.modelBindingSource;
            this.modelBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.Category.Navigation.CategoryNavigationModel);
            // 
            // cmsNavigation
            // 
            this.cmsNavigation.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsNavigation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiImport});
            this.cmsNavigation.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsNavigation, "cmsNavigation");
            // 
            // tsmiImport
            // 
            this.tsmiImport.Image = global::BeltaFen.Desktop.Properties.Resources.import;
            this.tsmiImport.Name = "tsmiImport";
            resources.ApplyResources(this.tsmiImport, "tsmiImport");
            this.tsmiImport.Click += new System.EventHandler(this.TsmiImport_Click);
            // 
            // categoryOpenFileDialog
            // 
            resources.ApplyResources(this.categoryOpenFileDialog, "categoryOpenFileDialog");
            // 
            // CategoryNavigationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.categoryButtonList);
            this.Controls.Add(this.pnlNewCategory);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbTitle);
            this.Name = "CategoryNavigationView";
            this.Load += new System.EventHandler(this.CategoryNavigationView_Load);
            this.pnlNewCategory.ResumeLayout(false);
            this.pnlNewCategory.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).EndInit();
            this.cmsNavigation.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.Panel pnlNewCategory;
        private System.Windows.Forms.Button btnCreateCategory;
        private ButtonList categoryButtonList;
        private System.Windows.Forms.BindingSource modelBindingSource;
        private System.Windows.Forms.BindingSource categoriesBindingSource;
        private System.Windows.Forms.Button btnNavigationActions;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip cmsNavigation;
        private System.Windows.Forms.ToolStripMenuItem tsmiImport;
        private System.Windows.Forms.OpenFileDialog categoryOpenFileDialog;
    }
}
