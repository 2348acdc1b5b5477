namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    partial class SetupNavigationView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupNavigationView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lbSetup = new System.Windows.Forms.Label();
            this.pnlDevices = new System.Windows.Forms.Panel();
            this.pnlMonitor = new System.Windows.Forms.Panel();
            this.pnlKeyboard = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbMonitors = new System.Windows.Forms.Label();
            this.lbKeyboards = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabCaptioners = new System.Windows.Forms.TabPage();
            this.dgvCaptioners = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.listNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.listItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.isDefaultDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.captionersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnClearCaptionerStatusFilter = new System.Windows.Forms.Button();
            this.btnClearCaptionerListFilter = new System.Windows.Forms.Button();
            this.cmbCaptionerStatusFilter = new System.Windows.Forms.ComboBox();
            this.captionerStatusFilterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cmbListFilter = new System.Windows.Forms.ComboBox();
            this.listFilterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lbShortfromsPreset = new System.Windows.Forms.Label();
            this.btnClearCaptionerSearch = new System.Windows.Forms.Button();
            this.tbSearchCaptioners = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.addCaptionerButton = new System.Windows.Forms.Button();
            this.tbCaptionerAdd = new System.Windows.Forms.TextBox();
            this.addCaptionerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabKeyboards = new System.Windows.Forms.TabPage();
            this.dgvKeyboards = new System.Windows.Forms.DataGridView();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ListItems = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.keyboardCaptionersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.Hide = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isValidDataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.keyboardsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel9 = new System.Windows.Forms.Panel();
            this.btnDetectKeyboards = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnClearKeyboardStatusFilter = new System.Windows.Forms.Button();
            this.cmbKeyboardStatusFilter = new System.Windows.Forms.ComboBox();
            this.keyboardCaptionerFilterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.btnClearKeyboardSearch = new System.Windows.Forms.Button();
            this.tbSearchKeyboards = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabMonitors = new System.Windows.Forms.TabPage();
            this.pnlMonitors = new System.Windows.Forms.Panel();
            this.dgvMonitors = new System.Windows.Forms.DataGridView();
            this.FriendlyDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitorType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.monitorStatusesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.errorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isValidDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.monitorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnDetectMonitors = new System.Windows.Forms.Button();
            this.btnIdentifyMonitors = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.tabCaptionerAreas = new System.Windows.Forms.TabPage();
            this.dgvCaptionerAreas = new System.Windows.Forms.DataGridView();
            this.areasBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.keyboardNamesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgcAreasCaptionerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Area = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgcAreasIsDefault = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgcAreasCaptionerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlDevices.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabCaptioners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCaptioners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listItemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.captionersBindingSource)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.captionerStatusFilterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listFilterBindingSource)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addCaptionerBindingSource)).BeginInit();
            this.tabKeyboards.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeyboards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardCaptionersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardsBindingSource)).BeginInit();
            this.panel9.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardCaptionerFilterBindingSource)).BeginInit();
            this.tabMonitors.SuspendLayout();
            this.pnlMonitors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitorStatusesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitorBindingSource)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabCaptionerAreas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCaptionerAreas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areasBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardNamesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lbSetup
            // 
            resources.ApplyResources(this.lbSetup, "lbSetup");
            this.lbSetup.Name = "lbSetup";
            // 
            // pnlDevices
            // 
            this.pnlDevices.Controls.Add(this.pnlMonitor);
            this.pnlDevices.Controls.Add(this.pnlKeyboard);
            resources.ApplyResources(this.pnlDevices, "pnlDevices");
            this.pnlDevices.Name = "pnlDevices";
            // 
            // pnlMonitor
            // 
            resources.ApplyResources(this.pnlMonitor, "pnlMonitor");
            this.pnlMonitor.Name = "pnlMonitor";
            // 
            // pnlKeyboard
            // 
            resources.ApplyResources(this.pnlKeyboard, "pnlKeyboard");
            this.pnlKeyboard.Name = "pnlKeyboard";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbMonitors);
            this.panel1.Controls.Add(this.lbKeyboards);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lbMonitors
            // 
            resources.ApplyResources(this.lbMonitors, "lbMonitors");
            this.lbMonitors.Name = "lbMonitors";
            // 
            // lbKeyboards
            // 
            resources.ApplyResources(this.lbKeyboards, "lbKeyboards");
            this.lbKeyboards.Name = "lbKeyboards";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabCaptioners);
            this.tabControl.Controls.Add(this.tabKeyboards);
            this.tabControl.Controls.Add(this.tabMonitors);
            this.tabControl.Controls.Add(this.tabCaptionerAreas);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabCaptioners
            // 
            this.tabCaptioners.BackColor = System.Drawing.SystemColors.Control;
            this.tabCaptioners.Controls.Add(this.dgvCaptioners);
            this.tabCaptioners.Controls.Add(this.panel4);
            resources.ApplyResources(this.tabCaptioners, "tabCaptioners");
            this.tabCaptioners.Name = "tabCaptioners";
            // 
            // dgvCaptioners
            // 
            this.dgvCaptioners.AllowUserToAddRows = false;
            this.dgvCaptioners.AllowUserToDeleteRows = false;
            this.dgvCaptioners.AllowUserToResizeColumns = false;
            this.dgvCaptioners.AllowUserToResizeRows = false;
            this.dgvCaptioners.AutoGenerateColumns = false;
            resources.ApplyResources(this.dgvCaptioners, "dgvCaptioners");
            this.dgvCaptioners.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvCaptioners.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn,
            this.listNameDataGridViewTextBoxColumn,
            this.isDefaultDataGridViewCheckBoxColumn,
            this.Id});
            this.dgvCaptioners.DataSource = this.captionersBindingSource;
            this.dgvCaptioners.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvCaptioners.Name = "dgvCaptioners";
            this.dgvCaptioners.RowHeadersVisible = false;
            this.dgvCaptioners.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellContent_Click_ActivateEditCaptionerForm);
            this.dgvCaptioners.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DgvCaptioners_DataBindingComplete);
            // 
            // dataGridViewTextBoxColumn
            // 
            this.dataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.dataGridViewTextBoxColumn, "dataGridViewTextBoxColumn");
            this.dataGridViewTextBoxColumn.Name = "dataGridViewTextBoxColumn";
            this.dataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // listNameDataGridViewTextBoxColumn
            // 
            this.listNameDataGridViewTextBoxColumn.DataPropertyName = "ListName";
            this.listNameDataGridViewTextBoxColumn.DataSource = this.listItemsBindingSource;
            dataGridViewCellStyle1.NullValue = "- None -";
            this.listNameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.listNameDataGridViewTextBoxColumn.DisplayMember = "Name";
            resources.ApplyResources(this.listNameDataGridViewTextBoxColumn, "listNameDataGridViewTextBoxColumn");
            this.listNameDataGridViewTextBoxColumn.MaxDropDownItems = 100;
            this.listNameDataGridViewTextBoxColumn.Name = "listNameDataGridViewTextBoxColumn";
            this.listNameDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.listNameDataGridViewTextBoxColumn.ValueMember = "Name";
            // 
            // listItemsBindingSource
            // 
            this.listItemsBindingSource.DataMember = "Lists";
            this.listItemsBindingSource.DataSource = this.mainBindingSource;
            // 
            // mainBindingSource
            // 
            this.mainBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.Setup.Navigation.SetupNavigationModel);
            // 
            // isDefaultDataGridViewCheckBoxColumn
            // 
            this.isDefaultDataGridViewCheckBoxColumn.DataPropertyName = "IsDefault";
            resources.ApplyResources(this.isDefaultDataGridViewCheckBoxColumn, "isDefaultDataGridViewCheckBoxColumn");
            this.isDefaultDataGridViewCheckBoxColumn.Name = "isDefaultDataGridViewCheckBoxColumn";
            this.isDefaultDataGridViewCheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.isDefaultDataGridViewCheckBoxColumn.Text = "...";
            this.isDefaultDataGridViewCheckBoxColumn.UseColumnTextForButtonValue = true;
            // 
            // Id
            // 
            this.Id.DataPropertyName = "Id";
            resources.ApplyResources(this.Id, "Id");
            this.Id.Name = "Id";
            // 
            // captionersBindingSource
            // 
            this.captionersBindingSource.DataMember = "Captioners";
            this.captionersBindingSource.DataSource = this.mainBindingSource;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel7);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnClearCaptionerStatusFilter);
            this.panel6.Controls.Add(this.btnClearCaptionerListFilter);
            this.panel6.Controls.Add(this.cmbCaptionerStatusFilter);
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.cmbListFilter);
            this.panel6.Controls.Add(this.lbShortfromsPreset);
            this.panel6.Controls.Add(this.btnClearCaptionerSearch);
            this.panel6.Controls.Add(this.tbSearchCaptioners);
            this.panel6.Controls.Add(this.label3);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // btnClearCaptionerStatusFilter
            // 
            resources.ApplyResources(this.btnClearCaptionerStatusFilter, "btnClearCaptionerStatusFilter");
            this.btnClearCaptionerStatusFilter.Name = "btnClearCaptionerStatusFilter";
            this.btnClearCaptionerStatusFilter.UseVisualStyleBackColor = true;
            this.btnClearCaptionerStatusFilter.Click += new System.EventHandler(this.BtnClearCaptionerStatusFilter_Click);
            // 
            // btnClearCaptionerListFilter
            // 
            resources.ApplyResources(this.btnClearCaptionerListFilter, "btnClearCaptionerListFilter");
            this.btnClearCaptionerListFilter.Name = "btnClearCaptionerListFilter";
            this.btnClearCaptionerListFilter.UseVisualStyleBackColor = true;
            this.btnClearCaptionerListFilter.Click += new System.EventHandler(this.BtnClearCaptionerListFilter_Click);
            // 
            // cmbCaptionerStatusFilter
            // 
            resources.ApplyResources(this.cmbCaptionerStatusFilter, "cmbCaptionerStatusFilter");
            this.cmbCaptionerStatusFilter.DataSource = this.captionerStatusFilterBindingSource;
            this.cmbCaptionerStatusFilter.DisplayMember = "CaptionerStatus";
            this.cmbCaptionerStatusFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCaptionerStatusFilter.FormattingEnabled = true;
            this.cmbCaptionerStatusFilter.Name = "cmbCaptionerStatusFilter";
            this.cmbCaptionerStatusFilter.ValueMember = "CaptionerStatus";
            this.cmbCaptionerStatusFilter.SelectedIndexChanged += new System.EventHandler(this.FilterCaptioners);
            // 
            // captionerStatusFilterBindingSource
            // 
            this.captionerStatusFilterBindingSource.DataMember = "CaptionerStatuses";
            this.captionerStatusFilterBindingSource.DataSource = this.mainBindingSource;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbListFilter
            // 
            resources.ApplyResources(this.cmbListFilter, "cmbListFilter");
            this.cmbListFilter.DataSource = this.listFilterBindingSource;
            this.cmbListFilter.DisplayMember = "Name";
            this.cmbListFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListFilter.FormattingEnabled = true;
            this.cmbListFilter.Name = "cmbListFilter";
            this.cmbListFilter.ValueMember = "Value";
            this.cmbListFilter.SelectedIndexChanged += new System.EventHandler(this.FilterCaptioners);
            // 
            // listFilterBindingSource
            // 
            this.listFilterBindingSource.DataMember = "ListFilter";
            this.listFilterBindingSource.DataSource = this.mainBindingSource;
            // 
            // lbShortfromsPreset
            // 
            resources.ApplyResources(this.lbShortfromsPreset, "lbShortfromsPreset");
            this.lbShortfromsPreset.Name = "lbShortfromsPreset";
            // 
            // btnClearCaptionerSearch
            // 
            resources.ApplyResources(this.btnClearCaptionerSearch, "btnClearCaptionerSearch");
            this.btnClearCaptionerSearch.Name = "btnClearCaptionerSearch";
            this.btnClearCaptionerSearch.UseVisualStyleBackColor = true;
            this.btnClearCaptionerSearch.Click += new System.EventHandler(this.BtnClearCaptionerSearch_Click);
            // 
            // tbSearchCaptioners
            // 
            resources.ApplyResources(this.tbSearchCaptioners, "tbSearchCaptioners");
            this.tbSearchCaptioners.Name = "tbSearchCaptioners";
            this.tbSearchCaptioners.TextChanged += new System.EventHandler(this.FilterCaptioners);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.label4);
            this.panel7.Controls.Add(this.addCaptionerButton);
            this.panel7.Controls.Add(this.tbCaptionerAdd);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // addCaptionerButton
            // 
            resources.ApplyResources(this.addCaptionerButton, "addCaptionerButton");
            this.addCaptionerButton.Name = "addCaptionerButton";
            this.addCaptionerButton.UseVisualStyleBackColor = true;
            this.addCaptionerButton.Click += new System.EventHandler(this.AddCaptionerButton_Click);
            // 
            // tbCaptionerAdd
            // 
            resources.ApplyResources(this.tbCaptionerAdd, "tbCaptionerAdd");
            this.tbCaptionerAdd.BackColor = System.Drawing.SystemColors.Window;
            this.tbCaptionerAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.addCaptionerBindingSource, "Name", true));
            this.tbCaptionerAdd.Name = "tbCaptionerAdd";
            // 
            // addCaptionerBindingSource
            // 
            this.addCaptionerBindingSource.DataMember = "Captioners";
            this.addCaptionerBindingSource.DataSource = this.mainBindingSource;
            // 
            // tabKeyboards
            // 
            this.tabKeyboards.BackColor = System.Drawing.SystemColors.Control;
            this.tabKeyboards.Controls.Add(this.dgvKeyboards);
            this.tabKeyboards.Controls.Add(this.panel9);
            this.tabKeyboards.Controls.Add(this.panel5);
            resources.ApplyResources(this.tabKeyboards, "tabKeyboards");
            this.tabKeyboards.Name = "tabKeyboards";
            // 
            // dgvKeyboards
            // 
            this.dgvKeyboards.AllowUserToAddRows = false;
            this.dgvKeyboards.AllowUserToDeleteRows = false;
            this.dgvKeyboards.AllowUserToResizeColumns = false;
            this.dgvKeyboards.AllowUserToResizeRows = false;
            this.dgvKeyboards.AutoGenerateColumns = false;
            this.dgvKeyboards.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKeyboards.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Description,
            this.ListItems,
            this.Hide,
            this.errorDataGridViewTextBoxColumn1,
            this.isValidDataGridViewCheckBoxColumn1});
            this.dgvKeyboards.DataSource = this.keyboardsBindingSource;
            resources.ApplyResources(this.dgvKeyboards, "dgvKeyboards");
            this.dgvKeyboards.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvKeyboards.Name = "dgvKeyboards";
            this.dgvKeyboards.RowHeadersVisible = false;
            // 
            // Description
            // 
            this.Description.DataPropertyName = "Name";
            resources.ApplyResources(this.Description, "Description");
            this.Description.Name = "Description";
            this.Description.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ListItems
            // 
            this.ListItems.DataPropertyName = "KeyboardCaptionerName";
            this.ListItems.DataSource = this.keyboardCaptionersBindingSource;
            dataGridViewCellStyle2.NullValue = "Unused";
            this.ListItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.ListItems.DisplayMember = "Name";
            resources.ApplyResources(this.ListItems, "ListItems");
            this.ListItems.MaxDropDownItems = 100;
            this.ListItems.Name = "ListItems";
            this.ListItems.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ListItems.ValueMember = "Value";
            // 
            // keyboardCaptionersBindingSource
            // 
            this.keyboardCaptionersBindingSource.DataMember = "KeyboardCaptioners";
            this.keyboardCaptionersBindingSource.DataSource = this.mainBindingSource;
            // 
            // Hide
            // 
            this.Hide.DataPropertyName = "Code";
            resources.ApplyResources(this.Hide, "Hide");
            this.Hide.Name = "Hide";
            this.Hide.ReadOnly = true;
            this.Hide.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Hide.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // keyboardsBindingSource
            // 
            this.keyboardsBindingSource.DataMember = "Keyboards";
            this.keyboardsBindingSource.DataSource = this.mainBindingSource;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.btnDetectKeyboards);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // btnDetectKeyboards
            // 
            resources.ApplyResources(this.btnDetectKeyboards, "btnDetectKeyboards");
            this.btnDetectKeyboards.Name = "btnDetectKeyboards";
            this.btnDetectKeyboards.UseVisualStyleBackColor = true;
            this.btnDetectKeyboards.Click += new System.EventHandler(this.BtnDetectKeyboards_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnClearKeyboardStatusFilter);
            this.panel5.Controls.Add(this.cmbKeyboardStatusFilter);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.btnClearKeyboardSearch);
            this.panel5.Controls.Add(this.tbSearchKeyboards);
            this.panel5.Controls.Add(this.label5);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // btnClearKeyboardStatusFilter
            // 
            resources.ApplyResources(this.btnClearKeyboardStatusFilter, "btnClearKeyboardStatusFilter");
            this.btnClearKeyboardStatusFilter.Name = "btnClearKeyboardStatusFilter";
            this.btnClearKeyboardStatusFilter.UseVisualStyleBackColor = true;
            this.btnClearKeyboardStatusFilter.Click += new System.EventHandler(this.BtnClearKeyboardStatusFilter_Click);
            // 
            // cmbKeyboardStatusFilter
            // 
            resources.ApplyResources(this.cmbKeyboardStatusFilter, "cmbKeyboardStatusFilter");
            this.cmbKeyboardStatusFilter.DataSource = this.keyboardCaptionerFilterBindingSource;
            this.cmbKeyboardStatusFilter.DisplayMember = "Name";
            this.cmbKeyboardStatusFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKeyboardStatusFilter.FormattingEnabled = true;
            this.cmbKeyboardStatusFilter.Name = "cmbKeyboardStatusFilter";
            this.cmbKeyboardStatusFilter.ValueMember = "Value";
            this.cmbKeyboardStatusFilter.SelectedIndexChanged += new System.EventHandler(this.FilterKeyboards);
            // 
            // keyboardCaptionerFilterBindingSource
            // 
            this.keyboardCaptionerFilterBindingSource.DataMember = "KeyboardCaptionerFilter";
            this.keyboardCaptionerFilterBindingSource.DataSource = this.mainBindingSource;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnClearKeyboardSearch
            // 
            resources.ApplyResources(this.btnClearKeyboardSearch, "btnClearKeyboardSearch");
            this.btnClearKeyboardSearch.Name = "btnClearKeyboardSearch";
            this.btnClearKeyboardSearch.UseVisualStyleBackColor = true;
            this.btnClearKeyboardSearch.Click += new System.EventHandler(this.BtnClearKeyboardSearch_Click);
            // 
            // tbSearchKeyboards
            // 
            resources.ApplyResources(this.tbSearchKeyboards, "tbSearchKeyboards");
            this.tbSearchKeyboards.Name = "tbSearchKeyboards";
            this.tbSearchKeyboards.TextChanged += new System.EventHandler(this.FilterKeyboards);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tabMonitors
            // 
            this.tabMonitors.BackColor = System.Drawing.SystemColors.Control;
            this.tabMonitors.Controls.Add(this.pnlMonitors);
            resources.ApplyResources(this.tabMonitors, "tabMonitors");
            this.tabMonitors.Name = "tabMonitors";
            // 
            // pnlMonitors
            // 
            resources.ApplyResources(this.pnlMonitors, "pnlMonitors");
            this.pnlMonitors.Controls.Add(this.dgvMonitors);
            this.pnlMonitors.Controls.Add(this.panel3);
            this.pnlMonitors.Controls.Add(this.dataGridView1);
            this.pnlMonitors.Name = "pnlMonitors";
            // 
            // dgvMonitors
            // 
            this.dgvMonitors.AllowUserToAddRows = false;
            this.dgvMonitors.AllowUserToDeleteRows = false;
            this.dgvMonitors.AllowUserToResizeColumns = false;
            this.dgvMonitors.AllowUserToResizeRows = false;
            this.dgvMonitors.AutoGenerateColumns = false;
            this.dgvMonitors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMonitors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FriendlyDeviceName,
            this.MonitorType,
            this.errorDataGridViewTextBoxColumn,
            this.isValidDataGridViewCheckBoxColumn});
            this.dgvMonitors.DataSource = this.monitorBindingSource;
            resources.ApplyResources(this.dgvMonitors, "dgvMonitors");
            this.dgvMonitors.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvMonitors.Name = "dgvMonitors";
            this.dgvMonitors.RowHeadersVisible = false;
            // 
            // FriendlyDeviceName
            // 
            this.FriendlyDeviceName.DataPropertyName = "FriendlyDeviceName";
            resources.ApplyResources(this.FriendlyDeviceName, "FriendlyDeviceName");
            this.FriendlyDeviceName.Name = "FriendlyDeviceName";
            this.FriendlyDeviceName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // MonitorType
            // 
            this.MonitorType.DataPropertyName = "MonitorType";
            this.MonitorType.DataSource = this.monitorStatusesBindingSource;
            this.MonitorType.DisplayMember = "MonitorTypeString";
            resources.ApplyResources(this.MonitorType, "MonitorType");
            this.MonitorType.MaxDropDownItems = 10;
            this.MonitorType.Name = "MonitorType";
            this.MonitorType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MonitorType.ValueMember = "MonitorTypeString";
            // 
            // monitorStatusesBindingSource
            // 
            this.monitorStatusesBindingSource.DataMember = "MonitorStatuses";
            this.monitorStatusesBindingSource.DataSource = this.mainBindingSource;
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
            // monitorBindingSource
            // 
            this.monitorBindingSource.DataMember = "Screens";
            this.monitorBindingSource.DataSource = this.mainBindingSource;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnDetectMonitors);
            this.panel3.Controls.Add(this.btnIdentifyMonitors);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnDetectMonitors
            // 
            resources.ApplyResources(this.btnDetectMonitors, "btnDetectMonitors");
            this.btnDetectMonitors.Name = "btnDetectMonitors";
            this.btnDetectMonitors.UseVisualStyleBackColor = true;
            this.btnDetectMonitors.Click += new System.EventHandler(this.BtnDetectMonitors_Click);
            // 
            // btnIdentifyMonitors
            // 
            resources.ApplyResources(this.btnIdentifyMonitors, "btnIdentifyMonitors");
            this.btnIdentifyMonitors.Name = "btnIdentifyMonitors";
            this.btnIdentifyMonitors.UseVisualStyleBackColor = true;
            this.btnIdentifyMonitors.Click += new System.EventHandler(this.BtnIdentifyMonitors_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            // 
            // tabCaptionerAreas
            // 
            this.tabCaptionerAreas.BackColor = System.Drawing.SystemColors.Control;
            this.tabCaptionerAreas.Controls.Add(this.dgvCaptionerAreas);
            resources.ApplyResources(this.tabCaptionerAreas, "tabCaptionerAreas");
            this.tabCaptionerAreas.Name = "tabCaptionerAreas";
            // 
            // dgvCaptionerAreas
            // 
            this.dgvCaptionerAreas.AllowUserToAddRows = false;
            this.dgvCaptionerAreas.AllowUserToDeleteRows = false;
            this.dgvCaptionerAreas.AllowUserToResizeColumns = false;
            this.dgvCaptionerAreas.AllowUserToResizeRows = false;
            this.dgvCaptionerAreas.AutoGenerateColumns = false;
            resources.ApplyResources(this.dgvCaptionerAreas, "dgvCaptionerAreas");
            this.dgvCaptionerAreas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvCaptionerAreas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgcAreasCaptionerName,
            this.Area,
            this.dgcAreasIsDefault,
            this.dgcAreasCaptionerId});
            this.dgvCaptionerAreas.DataSource = this.captionersBindingSource;
            this.dgvCaptionerAreas.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvCaptionerAreas.Name = "dgvCaptionerAreas";
            this.dgvCaptionerAreas.RowHeadersVisible = false;
            // 
            // areasBindingSource
            // 
            this.areasBindingSource.AllowNew = false;
            this.areasBindingSource.DataMember = "Areas";
            this.areasBindingSource.DataSource = this.mainBindingSource;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.DataPropertyName = "Image";
            resources.ApplyResources(this.dataGridViewImageColumn2, "dataGridViewImageColumn2");
            this.dataGridViewImageColumn2.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // keyboardNamesBindingSource
            // 
            this.keyboardNamesBindingSource.DataMember = "Keyboards";
            this.keyboardNamesBindingSource.DataSource = this.mainBindingSource;
            // 
            // dgcAreasCaptionerName
            // 
            this.dgcAreasCaptionerName.DataPropertyName = "Name";
            resources.ApplyResources(this.dgcAreasCaptionerName, "dgcAreasCaptionerName");
            this.dgcAreasCaptionerName.Name = "dgcAreasCaptionerName";
            this.dgcAreasCaptionerName.ReadOnly = true;
            this.dgcAreasCaptionerName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Area
            // 
            this.Area.DataPropertyName = "Area";
            this.Area.DataSource = this.areasBindingSource;
            this.Area.DisplayMember = "Value";
            resources.ApplyResources(this.Area, "Area");
            this.Area.MaxDropDownItems = 10;
            this.Area.Name = "Area";
            this.Area.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Area.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Area.ValueMember = "Key";
            // 
            // dgcAreasIsDefault
            // 
            this.dgcAreasIsDefault.DataPropertyName = "IsDefault";
            resources.ApplyResources(this.dgcAreasIsDefault, "dgcAreasIsDefault");
            this.dgcAreasIsDefault.Name = "dgcAreasIsDefault";
            this.dgcAreasIsDefault.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgcAreasIsDefault.Text = "...";
            this.dgcAreasIsDefault.UseColumnTextForButtonValue = true;
            // 
            // dgcAreasCaptionerId
            // 
            this.dgcAreasCaptionerId.DataPropertyName = "Id";
            resources.ApplyResources(this.dgcAreasCaptionerId, "dgcAreasCaptionerId");
            this.dgcAreasCaptionerId.Name = "dgcAreasCaptionerId";
            // 
            // SetupNavigationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlDevices);
            this.Controls.Add(this.lbSetup);
            this.Name = "SetupNavigationView";
            this.pnlDevices.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabCaptioners.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCaptioners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listItemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.captionersBindingSource)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.captionerStatusFilterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listFilterBindingSource)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addCaptionerBindingSource)).EndInit();
            this.tabKeyboards.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeyboards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardCaptionersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardsBindingSource)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardCaptionerFilterBindingSource)).EndInit();
            this.tabMonitors.ResumeLayout(false);
            this.pnlMonitors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitorStatusesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitorBindingSource)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabCaptionerAreas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCaptionerAreas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areasBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyboardNamesBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbSetup;
        private System.Windows.Forms.Panel pnlDevices;
        private System.Windows.Forms.Panel pnlMonitor;
        private System.Windows.Forms.Panel pnlKeyboard;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbMonitors;
        private System.Windows.Forms.Label lbKeyboards;
        private System.Windows.Forms.BindingSource monitorBindingSource;
        private System.Windows.Forms.BindingSource keyboardsBindingSource;
        private System.Windows.Forms.BindingSource mainBindingSource;
        private System.Windows.Forms.BindingSource listItemsBindingSource;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabCaptioners;
        private System.Windows.Forms.TabPage tabKeyboards;
        private System.Windows.Forms.DataGridView dgvKeyboards;
        private System.Windows.Forms.TabPage tabMonitors;
        private System.Windows.Forms.Panel pnlMonitors;
        private System.Windows.Forms.DataGridView dgvCaptioners;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnClearCaptionerStatusFilter;
        private System.Windows.Forms.Button btnClearCaptionerListFilter;
        private System.Windows.Forms.ComboBox cmbCaptionerStatusFilter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbListFilter;
        private System.Windows.Forms.Label lbShortfromsPreset;
        private System.Windows.Forms.Button btnClearCaptionerSearch;
        private System.Windows.Forms.TextBox tbSearchCaptioners;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.BindingSource captionersBindingSource;
        private System.Windows.Forms.BindingSource captionerStatusFilterBindingSource;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button addCaptionerButton;
        private System.Windows.Forms.TextBox tbCaptionerAdd;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button btnDetectKeyboards;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnClearKeyboardStatusFilter;
        private System.Windows.Forms.ComboBox cmbKeyboardStatusFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClearKeyboardSearch;
        private System.Windows.Forms.TextBox tbSearchKeyboards;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DataGridViewImageColumn statusDataGridViewImageColumn;
        private System.Windows.Forms.BindingSource addCaptionerBindingSource;
        private System.Windows.Forms.BindingSource listFilterBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn listNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewButtonColumn isDefaultDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.BindingSource keyboardCaptionerFilterBindingSource;
        private System.Windows.Forms.BindingSource keyboardCaptionersBindingSource;
        private System.Windows.Forms.DataGridView dgvMonitors;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnDetectMonitors;
        private System.Windows.Forms.Button btnIdentifyMonitors;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource keyboardNamesBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewComboBoxColumn ListItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn Hide;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isValidDataGridViewCheckBoxColumn1;
        private System.Windows.Forms.BindingSource monitorStatusesBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn FriendlyDeviceName;
        private System.Windows.Forms.DataGridViewComboBoxColumn MonitorType;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isValidDataGridViewCheckBoxColumn;
        private System.Windows.Forms.TabPage tabCaptionerAreas;
        private System.Windows.Forms.DataGridView dgvCaptionerAreas;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgcAreasAreaName;
        private System.Windows.Forms.BindingSource areasBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcAreasCaptionerName;
        private System.Windows.Forms.DataGridViewComboBoxColumn Area;
        private System.Windows.Forms.DataGridViewButtonColumn dgcAreasIsDefault;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcAreasCaptionerId;
    }
}
