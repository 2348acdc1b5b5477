using System.ComponentModel;
using System.Windows.Forms;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Category.Main
{
    partial class CategoryView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryView));
            this.categoryAbbreviationTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnClearReminderSearch = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbKeyboardFilter = new System.Windows.Forms.Label();
            this.lbAbbreviationReminders = new System.Windows.Forms.Label();
            this.cmbRemindersList = new System.Windows.Forms.ComboBox();
            this.listsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnRemindersAdd = new System.Windows.Forms.Button();
            this.tbRemindersAbbreviationAdd = new System.Windows.Forms.TextBox();
            this.newReminderAbbreviationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.remindersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tbRemindersSearch = new System.Windows.Forms.TextBox();
            this.dgvRemindersAbbreviations = new System.Windows.Forms.DataGridView();
            this.Abbreviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReminderAbbrMove = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ReminderAbbrDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.errorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isValidDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.reminderAbbreviationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnClearOverrideSearch = new System.Windows.Forms.Button();
            this.lbFullTextOverrides = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbOverridesFullTextAdd = new System.Windows.Forms.TextBox();
            this.newOverrideAbbreviationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnOverridesAdd = new System.Windows.Forms.Button();
            this.tbOverridesAbbreviationAdd = new System.Windows.Forms.TextBox();
            this.lbAbbreviationOverrides = new System.Windows.Forms.Label();
            this.dgvOverridesAbbreviations = new System.Windows.Forms.DataGridView();
            this.AbbreviationOverrides = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullTextOverrides = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OverrideAbbrMove = new System.Windows.Forms.DataGridViewButtonColumn();
            this.OverrideAbbrDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.errorDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isValidDataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.overrideAbbreviationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tbOverridersSearch = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCategoryActions = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lbCategoryName = new System.Windows.Forms.Label();
            this.cmsCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.categorySaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.categoryAbbreviationTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newReminderAbbreviationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remindersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRemindersAbbreviations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderAbbreviationsBindingSource)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newOverrideAbbreviationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOverridesAbbreviations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.overrideAbbreviationsBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.cmsCategory.SuspendLayout();
            this.SuspendLayout();
            // 
            // categoryAbbreviationTabControl
            // 
            this.categoryAbbreviationTabControl.Controls.Add(this.tabPage1);
            this.categoryAbbreviationTabControl.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.categoryAbbreviationTabControl, "categoryAbbreviationTabControl");
            this.categoryAbbreviationTabControl.Name = "categoryAbbreviationTabControl";
            this.categoryAbbreviationTabControl.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.btnClearReminderSearch);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.lbKeyboardFilter);
            this.tabPage1.Controls.Add(this.lbAbbreviationReminders);
            this.tabPage1.Controls.Add(this.cmbRemindersList);
            this.tabPage1.Controls.Add(this.btnRemindersAdd);
            this.tabPage1.Controls.Add(this.tbRemindersAbbreviationAdd);
            this.tabPage1.Controls.Add(this.tbRemindersSearch);
            this.tabPage1.Controls.Add(this.dgvRemindersAbbreviations);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // btnClearReminderSearch
            // 
            resources.ApplyResources(this.btnClearReminderSearch, "btnClearReminderSearch");
            this.btnClearReminderSearch.Name = "btnClearReminderSearch";
            this.btnClearReminderSearch.UseVisualStyleBackColor = true;
            this.btnClearReminderSearch.Click += new System.EventHandler(this.BtnClearReminderSearch_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbKeyboardFilter
            // 
            resources.ApplyResources(this.lbKeyboardFilter, "lbKeyboardFilter");
            this.lbKeyboardFilter.Name = "lbKeyboardFilter";
            // 
            // lbAbbreviationReminders
            // 
            resources.ApplyResources(this.lbAbbreviationReminders, "lbAbbreviationReminders");
            this.lbAbbreviationReminders.Name = "lbAbbreviationReminders";
            // 
            // cmbRemindersList
            // 
            resources.ApplyResources(this.cmbRemindersList, "cmbRemindersList");
            this.cmbRemindersList.DataSource = this.listsBindingSource;
            this.cmbRemindersList.DisplayMember = "Name";
            this.cmbRemindersList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRemindersList.FormattingEnabled = true;
            this.cmbRemindersList.Name = "cmbRemindersList";
            this.cmbRemindersList.ValueMember = "Name";
            this.cmbRemindersList.SelectionChangeCommitted += new System.EventHandler(this.CmbRemindersList_SelectionChangeCommitted);
            // 
            // listsBindingSource
            // 
            this.listsBindingSource.DataMember = "Lists";
            this.listsBindingSource.DataSource = this.mainBindingSource;
            // 
            // mainBindingSource
            // 
            this.mainBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.Category.Main.CategoryModel);
            // 
            // btnRemindersAdd
            // 
            this.btnRemindersAdd.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnRemindersAdd, "btnRemindersAdd");
            this.btnRemindersAdd.Name = "btnRemindersAdd";
            this.btnRemindersAdd.UseVisualStyleBackColor = true;
            this.btnRemindersAdd.Click += new System.EventHandler(this.BtnRemindersAdd_Click);
            // 
            // tbRemindersAbbreviationAdd
            // 
            resources.ApplyResources(this.tbRemindersAbbreviationAdd, "tbRemindersAbbreviationAdd");
            this.tbRemindersAbbreviationAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.newReminderAbbreviationsBindingSource, "Abbreviation", true));
            this.tbRemindersAbbreviationAdd.Name = "tbRemindersAbbreviationAdd";
            // 
            // newReminderAbbreviationsBindingSource
            // 
            this.newReminderAbbreviationsBindingSource.DataSource = this.remindersBindingSource;
            // 
            // remindersBindingSource
            // 
            this.remindersBindingSource.DataMember = "Reminders";
            this.remindersBindingSource.DataSource = this.mainBindingSource;
            // 
            // tbRemindersSearch
            // 
            resources.ApplyResources(this.tbRemindersSearch, "tbRemindersSearch");
            this.tbRemindersSearch.Name = "tbRemindersSearch";
            this.tbRemindersSearch.TextChanged += new System.EventHandler(this.TbRemindersSearch_TextChanged);
            // 
            // dgvRemindersAbbreviations
            // 
            this.dgvRemindersAbbreviations.AllowUserToAddRows = false;
            resources.ApplyResources(this.dgvRemindersAbbreviations, "dgvRemindersAbbreviations");
            this.dgvRemindersAbbreviations.AutoGenerateColumns = false;
            this.dgvRemindersAbbreviations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRemindersAbbreviations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Abbreviation,
            this.FullText,
            this.ReminderAbbrMove,
            this.ReminderAbbrDelete,
            this.errorDataGridViewTextBoxColumn,
            this.isValidDataGridViewCheckBoxColumn});
            this.dgvRemindersAbbreviations.DataSource = this.reminderAbbreviationsBindingSource;
            this.dgvRemindersAbbreviations.Name = "dgvRemindersAbbreviations";
            this.dgvRemindersAbbreviations.RowHeadersVisible = false;
            this.dgvRemindersAbbreviations.ShowCellErrors = false;
            this.dgvRemindersAbbreviations.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRemindersAbbreviations_CellContentClick);
            // 
            // Abbreviation
            // 
            this.Abbreviation.DataPropertyName = "Abbreviation";
            resources.ApplyResources(this.Abbreviation, "Abbreviation");
            this.Abbreviation.Name = "Abbreviation";
            this.Abbreviation.ReadOnly = true;
            // 
            // FullText
            // 
            this.FullText.DataPropertyName = "FullText";
            resources.ApplyResources(this.FullText, "FullText");
            this.FullText.Name = "FullText";
            this.FullText.ReadOnly = true;
            // 
            // ReminderAbbrMove
            // 
            this.ReminderAbbrMove.DataPropertyName = "ReminderAbbrMove";
            resources.ApplyResources(this.ReminderAbbrMove, "ReminderAbbrMove");
            this.ReminderAbbrMove.Name = "ReminderAbbrMove";
            this.ReminderAbbrMove.Text = "->";
            this.ReminderAbbrMove.UseColumnTextForButtonValue = true;
            // 
            // ReminderAbbrDelete
            // 
            this.ReminderAbbrDelete.DataPropertyName = "ReminderAbbrDelete";
            resources.ApplyResources(this.ReminderAbbrDelete, "ReminderAbbrDelete");
            this.ReminderAbbrDelete.Name = "ReminderAbbrDelete";
            this.ReminderAbbrDelete.Text = "X";
            this.ReminderAbbrDelete.UseColumnTextForButtonValue = true;
            // 
            // errorDataGridViewTextBoxColumn
            // 
            this.errorDataGridViewTextBoxColumn.DataPropertyName = "Error";
            resources.ApplyResources(this.errorDataGridViewTextBoxColumn, "errorDataGridViewTextBoxColumn");
            this.errorDataGridViewTextBoxColumn.Name = "errorDataGridViewTextBoxColumn";
            this.errorDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // isValidDataGridViewCheckBoxColumn
            // 
            this.isValidDataGridViewCheckBoxColumn.DataPropertyName = "IsValid";
            resources.ApplyResources(this.isValidDataGridViewCheckBoxColumn, "isValidDataGridViewCheckBoxColumn");
            this.isValidDataGridViewCheckBoxColumn.Name = "isValidDataGridViewCheckBoxColumn";
            this.isValidDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // reminderAbbreviationsBindingSource
            // 
            this.reminderAbbreviationsBindingSource.DataMember = "Reminders";
            this.reminderAbbreviationsBindingSource.DataSource = this.mainBindingSource;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.btnClearOverrideSearch);
            this.tabPage2.Controls.Add(this.lbFullTextOverrides);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.tbOverridesFullTextAdd);
            this.tabPage2.Controls.Add(this.btnOverridesAdd);
            this.tabPage2.Controls.Add(this.tbOverridesAbbreviationAdd);
            this.tabPage2.Controls.Add(this.lbAbbreviationOverrides);
            this.tabPage2.Controls.Add(this.dgvOverridesAbbreviations);
            this.tabPage2.Controls.Add(this.tbOverridersSearch);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // btnClearOverrideSearch
            // 
            resources.ApplyResources(this.btnClearOverrideSearch, "btnClearOverrideSearch");
            this.btnClearOverrideSearch.Name = "btnClearOverrideSearch";
            this.btnClearOverrideSearch.UseVisualStyleBackColor = true;
            this.btnClearOverrideSearch.Click += new System.EventHandler(this.BtnClearOverrideSearch_Click);
            // 
            // lbFullTextOverrides
            // 
            resources.ApplyResources(this.lbFullTextOverrides, "lbFullTextOverrides");
            this.lbFullTextOverrides.Name = "lbFullTextOverrides";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbOverridesFullTextAdd
            // 
            resources.ApplyResources(this.tbOverridesFullTextAdd, "tbOverridesFullTextAdd");
            this.tbOverridesFullTextAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.newOverrideAbbreviationsBindingSource, "FullText", true));
            this.tbOverridesFullTextAdd.Name = "tbOverridesFullTextAdd";
            // 
            // newOverrideAbbreviationsBindingSource
            // 
            this.newOverrideAbbreviationsBindingSource.DataMember = "Overrides";
            this.newOverrideAbbreviationsBindingSource.DataSource = this.mainBindingSource;
            // 
            // btnOverridesAdd
            // 
            resources.ApplyResources(this.btnOverridesAdd, "btnOverridesAdd");
            this.btnOverridesAdd.Name = "btnOverridesAdd";
            this.btnOverridesAdd.UseVisualStyleBackColor = true;
            this.btnOverridesAdd.Click += new System.EventHandler(this.BtnOverridesAdd_Click);
            // 
            // tbOverridesAbbreviationAdd
            // 
            resources.ApplyResources(this.tbOverridesAbbreviationAdd, "tbOverridesAbbreviationAdd");
            this.tbOverridesAbbreviationAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.newOverrideAbbreviationsBindingSource, "Abbreviation", true));
            this.tbOverridesAbbreviationAdd.Name = "tbOverridesAbbreviationAdd";
            // 
            // lbAbbreviationOverrides
            // 
            resources.ApplyResources(this.lbAbbreviationOverrides, "lbAbbreviationOverrides");
            this.lbAbbreviationOverrides.Name = "lbAbbreviationOverrides";
            // 
            // dgvOverridesAbbreviations
            // 
            this.dgvOverridesAbbreviations.AllowUserToAddRows = false;
            resources.ApplyResources(this.dgvOverridesAbbreviations, "dgvOverridesAbbreviations");
            this.dgvOverridesAbbreviations.AutoGenerateColumns = false;
            this.dgvOverridesAbbreviations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOverridesAbbreviations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AbbreviationOverrides,
            this.FullTextOverrides,
            this.OverrideAbbrMove,
            this.OverrideAbbrDelete,
            this.errorDataGridViewTextBoxColumn1,
            this.isValidDataGridViewCheckBoxColumn1});
            this.dgvOverridesAbbreviations.DataSource = this.overrideAbbreviationsBindingSource;
            this.dgvOverridesAbbreviations.Name = "dgvOverridesAbbreviations";
            this.dgvOverridesAbbreviations.RowHeadersVisible = false;
            this.dgvOverridesAbbreviations.ShowCellErrors = false;
            this.dgvOverridesAbbreviations.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvOverridesAbbreviations_CellContentClick);
            // 
            // AbbreviationOverrides
            // 
            this.AbbreviationOverrides.DataPropertyName = "Abbreviation";
            resources.ApplyResources(this.AbbreviationOverrides, "AbbreviationOverrides");
            this.AbbreviationOverrides.Name = "AbbreviationOverrides";
            this.AbbreviationOverrides.ReadOnly = true;
            this.AbbreviationOverrides.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // FullTextOverrides
            // 
            this.FullTextOverrides.DataPropertyName = "FullText";
            resources.ApplyResources(this.FullTextOverrides, "FullTextOverrides");
            this.FullTextOverrides.Name = "FullTextOverrides";
            // 
            // OverrideAbbrMove
            // 
            resources.ApplyResources(this.OverrideAbbrMove, "OverrideAbbrMove");
            this.OverrideAbbrMove.Name = "OverrideAbbrMove";
            this.OverrideAbbrMove.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.OverrideAbbrMove.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.OverrideAbbrMove.Text = "<-";
            this.OverrideAbbrMove.UseColumnTextForButtonValue = true;
            // 
            // OverrideAbbrDelete
            // 
            this.OverrideAbbrDelete.DataPropertyName = "OverrideAbbrDelete";
            resources.ApplyResources(this.OverrideAbbrDelete, "OverrideAbbrDelete");
            this.OverrideAbbrDelete.Name = "OverrideAbbrDelete";
            this.OverrideAbbrDelete.Text = "X";
            this.OverrideAbbrDelete.UseColumnTextForButtonValue = true;
            // 
            // errorDataGridViewTextBoxColumn1
            // 
            this.errorDataGridViewTextBoxColumn1.DataPropertyName = "Error";
            resources.ApplyResources(this.errorDataGridViewTextBoxColumn1, "errorDataGridViewTextBoxColumn1");
            this.errorDataGridViewTextBoxColumn1.Name = "errorDataGridViewTextBoxColumn1";
            this.errorDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // isValidDataGridViewCheckBoxColumn1
            // 
            this.isValidDataGridViewCheckBoxColumn1.DataPropertyName = "IsValid";
            resources.ApplyResources(this.isValidDataGridViewCheckBoxColumn1, "isValidDataGridViewCheckBoxColumn1");
            this.isValidDataGridViewCheckBoxColumn1.Name = "isValidDataGridViewCheckBoxColumn1";
            this.isValidDataGridViewCheckBoxColumn1.ReadOnly = true;
            // 
            // overrideAbbreviationsBindingSource
            // 
            this.overrideAbbreviationsBindingSource.DataMember = "Overrides";
            this.overrideAbbreviationsBindingSource.DataSource = this.mainBindingSource;
            // 
            // tbOverridersSearch
            // 
            resources.ApplyResources(this.tbOverridersSearch, "tbOverridersSearch");
            this.tbOverridersSearch.Name = "tbOverridersSearch";
            this.tbOverridersSearch.TextChanged += new System.EventHandler(this.TbOverridersSearch_TextChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnCategoryActions);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Controls.Add(this.lbCategoryName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCategoryActions
            // 
            resources.ApplyResources(this.btnCategoryActions, "btnCategoryActions");
            this.btnCategoryActions.Image = BeltaFen.Desktop.Properties.Resources.down_chevron;
            this.btnCategoryActions.Name = "btnCategoryActions";
            this.btnCategoryActions.UseVisualStyleBackColor = true;
            this.btnCategoryActions.Click += new System.EventHandler(this.BtnCategoryActions_Click);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.ForeColor = System.Drawing.Color.Transparent;
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.BtnBack_Click);
            // 
            // lbCategoryName
            // 
            resources.ApplyResources(this.lbCategoryName, "lbCategoryName");
            this.lbCategoryName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mainBindingSource, "Name", true));
            this.lbCategoryName.Name = "lbCategoryName";
            // 
            // cmsCategory
            // 
            this.cmsCategory.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExport});
            this.cmsCategory.Name = "cmsCategory";
            resources.ApplyResources(this.cmsCategory, "cmsCategory");
            // 
            // tsmiExport
            // 
            this.tsmiExport.Image = BeltaFen.Desktop.Properties.Resources.export;
            this.tsmiExport.Name = "tsmiExport";
            resources.ApplyResources(this.tsmiExport, "tsmiExport");
            this.tsmiExport.Click += new System.EventHandler(this.TsmiExport_Click);
            // 
            // categorySaveFileDialog
            // 
            resources.ApplyResources(this.categorySaveFileDialog, "categorySaveFileDialog");
            // 
            // CategoryView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.categoryAbbreviationTabControl);
            this.Controls.Add(this.panel1);
            this.Name = "CategoryView";
            this.Load += new System.EventHandler(this.CategoryView_Load);
            this.categoryAbbreviationTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newReminderAbbreviationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remindersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRemindersAbbreviations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reminderAbbreviationsBindingSource)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newOverrideAbbreviationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOverridesAbbreviations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.overrideAbbreviationsBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.cmsCategory.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion    

        private TabControl categoryAbbreviationTabControl;
        private TabPage tabPage1;
        private Label lbKeyboardFilter;
        private Label lbAbbreviationReminders;
        private ComboBox cmbRemindersList;
        private Button btnRemindersAdd;
        private TextBox tbRemindersAbbreviationAdd;
        private TextBox tbRemindersSearch;
        private DataGridView dgvRemindersAbbreviations;
        private TabPage tabPage2;
        private Button btnOverridesAdd;
        private TextBox tbOverridesAbbreviationAdd;
        private Label lbAbbreviationOverrides;
        private DataGridView dgvOverridesAbbreviations;
        private TextBox tbOverridersSearch;
        private Panel panel1;
        private Splitter splitter1;
        private Button btnDelete;
        private Button btnBack;
        private Label lbCategoryName;
        private TextBox tbOverridesFullTextAdd;
        private Label label3;
        private Button btnClearReminderSearch;
        private Label label1;
        private Label lbFullTextOverrides;
        private Button btnClearOverrideSearch;

        private BindingSource mainBindingSource;
        private BindingSource listsBindingSource;
        private BindingSource reminderAbbreviationsBindingSource;
        private BindingSource overrideAbbreviationsBindingSource;
        private DataGridViewTextBoxColumn Abbreviation;
        private DataGridViewTextBoxColumn FullText;
        private DataGridViewButtonColumn ReminderAbbrMove;
        private DataGridViewButtonColumn ReminderAbbrDelete;
        private DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn isValidDataGridViewCheckBoxColumn;
        private BindingSource newOverrideAbbreviationsBindingSource;
        private DataGridViewTextBoxColumn AbbreviationOverrides;
        private DataGridViewTextBoxColumn FullTextOverrides;
        private DataGridViewButtonColumn OverrideAbbrMove;
        private DataGridViewButtonColumn OverrideAbbrDelete;
        private DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn1;
        private DataGridViewCheckBoxColumn isValidDataGridViewCheckBoxColumn1;
        private BindingSource newReminderAbbreviationsBindingSource;
        private BindingSource remindersBindingSource;
        private Button btnCategoryActions;
        private ContextMenuStrip cmsCategory;
        private ToolStripMenuItem tsmiExport;
        private SaveFileDialog categorySaveFileDialog;
    }
}
