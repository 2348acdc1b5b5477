/*
 * Shows one list of abbreviations as three sub-list tabs, each with a preset combo box, a
 * searchable grid of the active preset's abbreviations and two boxes for adding a new one. After
 * Bind has pointed the binding sources at the model's active sub-list and preset, the view reacts
 * to clicks by raising events for listeners to act on, then re-points its binding sources at the
 * updated model. The designer chains the sources from mainBindingSource through the active
 * sub-list to its presets and abbreviations, but several handlers replace a DataSource with a
 * collection or a copied list directly. Preset import, preset export and list export go through
 * Models.Serializer and file dialogs.
 */
using FluentValidation.Results;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Native;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.List.Main.EventArgs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.List.Main
{
    internal class ListCollectionView : ViewBase
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnListDelete;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lbListName;
        private System.Windows.Forms.ContextMenuStrip listContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiListExport;
        private System.Windows.Forms.ContextMenuStrip subListContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiPresetImport;
        private System.Windows.Forms.ToolStripMenuItem tsmiPresetExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiPresetDelete;
        private System.Windows.Forms.BindingSource mainBindingSource;
        private System.Windows.Forms.BindingSource presetsBindingSource;
        private System.Windows.Forms.BindingSource abbreviationsBindingSource;
        private System.Windows.Forms.Button btnListActions;
        private System.Windows.Forms.BindingSource categoriesBindingSource;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabControl subListTabControl;
        private System.Windows.Forms.Label lbShortfromsPreset;
        private System.Windows.Forms.ComboBox cmbPresets;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.TextBox tbAbbreviationAdd;
        private System.Windows.Forms.TextBox tbFullTextAdd;
        private System.Windows.Forms.Button addAbbrevationButton;
        private System.Windows.Forms.Button btnPresetActions;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn abbreviationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fullTextDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sharingDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource newAbbreviationBindingSource;
        private System.Windows.Forms.DataGridView abbreviationsDataGridView;
        private System.Windows.Forms.BindingSource subListsBindingSource;
        private System.Windows.Forms.Button btnClearSearch;
        private System.Windows.Forms.Button newPresetButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SaveFileDialog listSaveFileDialog;
        private System.Windows.Forms.DataGridViewTextBoxColumn Abbreviation;
        private System.Windows.Forms.DataGridViewTextBoxColumn FullText;
        private System.Windows.Forms.DataGridViewTextBoxColumn OverideCategory;
        private System.Windows.Forms.DataGridViewButtonColumn Delete;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isValidDataGridViewCheckBoxColumn;
        private System.Windows.Forms.SaveFileDialog presetSaveFileDialog;
        private System.Windows.Forms.OpenFileDialog presetOpenFileDialog;

        /// <summary>
        /// The constructor hands a ListModel to the base, so this cast yields that model; every
        /// handler below reads the model through it.
        /// </summary>
        internal ListModel Model
        {
            get { return base.Model as ListModel; }
        }

        /// <summary>
        /// Supplies the localized texts for the three text boxes and for every warning box shown by
        /// the import.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(ListCollectionView));

        internal string oldFormattedValue = string.Empty;

        /// <summary>
        /// These events carry the user's intent out of the view; the view itself changes no
        /// navigation state.
        /// </summary>
        internal event EventHandler<ControllerActionEventArgs> GoBackActivated;

        internal event EventHandler<ControllerActionEventArgs> AddPresetActivated;

        internal event EventHandler<AbbreviationModelEventArgs> ActiveAbbreviationChanged;

        internal event EventHandler<AbbreviationModelEventArgs> AddAbbreviationActivated;

        internal event EventHandler<AbbreviationModelEventArgs> RemoveAbbreviationActivated;

        internal event EventHandler<PresetModelEventArgs> ChangePresetActivated;

        /// <summary>
        /// The list to delete is identified only by its Name.
        /// </summary>
        internal event EventHandler<ObjectIdentifierEventArgs> DeleteListActivated;

        internal event EventHandler<ObjectIdentifierEventArgs> DeletePresetActivated;

        /// <summary>
        /// Raised only during a preset import, carrying domain presets rather than view models.
        /// </summary>
        internal event EventHandler<PresetDomainModelEventArgs> PresetModelRemove;

        internal event EventHandler<PresetDomainModelEventArgs> PresetModelAdd;

        /// <summary>
        /// Only builds the controls; binding to the model is left to Bind.
        /// </summary>
        public ListCollectionView(ListModel model, ViewAreaTypes areaType)
            : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();

            // Sends each of the three text boxes a native message with a localized string from
            // this view's resources; reading Handle creates the native window if it does not exist
            // yet.
            User32.SendMessage(tbSearch.Handle, 0x1501, 0, rm.GetString("SearchListText"));
            User32.SendMessage(tbAbbreviationAdd.Handle, 0x1501, 0, rm.GetString("Abbreviation"));
            User32.SendMessage(tbFullTextAdd.Handle, 0x1501, 0, rm.GetString("FullText"));
        }

        /// <summary>
        /// Must run after construction and before any handler below, since they rely on the tab
        /// Tags, the editor model and the binding sources set here.
        /// </summary>
        internal override void Bind()
        {
            base.Bind();

            // The designer leaves these Tags as empty strings, so the SubListType casts in the tab
            // handler and in the tab selection below depend on this step.
            tabPage1.Tag = SubListType.ShortForms;
            tabPage2.Tag = SubListType.AutoCorrections;
            tabPage3.Tag = SubListType.Events;

            mainBindingSource.DataSource = Model;
            // Mono drops the designer's DataMembers (set before their DataSources) and binds the grid
            // and the preset box only once, so the presets and the grid are pointed at the active
            // sub-list directly, as a tab switch does, and the two controls are bound again.
            presetsBindingSource.DataSource = Model.ActiveSubList.Presets;
            abbreviationsBindingSource.DataSource = Model.ActiveSubList.ActivePreset.Abbreviations;
            abbreviationsDataGridView.DataSource = null;
            abbreviationsDataGridView.DataSource = abbreviationsBindingSource;
            cmbPresets.DataSource = null;
            cmbPresets.DataSource = presetsBindingSource;
            cmbPresets.DisplayMember = "Name";
            // Picks the tab whose Tag matches the active sub-list type and falls back to tabPage1.
            // Example: for AutoCorrections the outer test fails and the inner one picks tabPage2.
            // If this changes the tab, SelectedIndexChanged runs the tab handler, which re-reads
            // the same model state.
            subListTabControl.SelectedTab = Model.ActiveSubListType == (SubListType)tabPage3.Tag ? tabPage3 : (Model.ActiveSubListType == (SubListType)tabPage2.Tag ? tabPage2 : tabPage1);

            cmbPresets.SelectedItem = Model.ActiveSubList.ActivePreset;
            // The add boxes edit this fresh model, tied to the active preset's domain collection,
            // instead of a row of the designer's chained source.
            newAbbreviationBindingSource.DataSource = new AbbreviationModel(Model.ActiveSubList.ActivePreset.CollectionDomainModel);
            // Mono resolves a text box binding once, when the box is created, so the add boxes are
            // bound again now that the editor model is in place.
            foreach (var textBox in new[] { tbAbbreviationAdd, tbFullTextAdd })
            {
                var binding = textBox.DataBindings[0];
                textBox.DataBindings.Remove(binding);
                textBox.DataBindings.Add(binding);
            }

            // Subscribed last, so the position changes caused by the assignments above raise no
            // ActiveAbbreviationChanged while binding.
            abbreviationsBindingSource.CurrentChanged += AbbreviationsBindingSource_CurrentChanged;
        }

        /// <summary>
        /// Reports the grid's current row only when a row exists, since Position is -1 on an empty
        /// list, and only when that row's model is valid, so a row that fails validation never
        /// becomes the active abbreviation.
        /// </summary>
        internal void AbbreviationsBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            if (abbreviationsBindingSource.Position < 0)
            {
                return;
            }

            var currentAbbreviationModel = abbreviationsBindingSource.CurrencyManager.Current as AbbreviationModel;

            if (!currentAbbreviationModel.IsValid)
            {
                return;
            }

            ActiveAbbreviationChanged?.Invoke(this, new AbbreviationModelEventArgs(currentAbbreviationModel));
        }

        /// <summary>
        /// Switches the model to the tab's sub-list and re-points the preset box. With search text
        /// present, clearing it raises TextChanged, whose filter on an empty string keeps every
        /// abbreviation of the new preset; otherwise the grid binds the preset's collection
        /// directly.
        /// </summary>
        internal void SubListTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Model.ActiveSubListType = (SubListType)subListTabControl.SelectedTab.Tag;
            presetsBindingSource.DataSource = Model.ActiveSubList.Presets;
            cmbPresets.SelectedItem = Model.ActiveSubList.ActivePreset;
            if (!string.IsNullOrEmpty(tbSearch.Text))
            {
                BtnClearSearch_Click(sender, e);
            }
            else
            {
                abbreviationsBindingSource.DataSource = Model.ActiveSubList.ActivePreset.Abbreviations;
            }
        }

        /// <summary>
        /// Raises nothing while the editor model is invalid. Otherwise listeners add it, the grid
        /// is rebound to a copied list of the preset's abbreviations as they stand after the
        /// listeners ran, and a new empty editor model replaces the used one.
        /// </summary>
        internal void AddAbbrevationButton_Click(object sender, System.EventArgs e)
        {
            var newAbbreviationModel = newAbbreviationBindingSource.DataSource as AbbreviationModel;
            if (!newAbbreviationModel.IsValid)
            {
                return;
            }

            AddAbbreviationActivated?.Invoke(this, new AbbreviationModelEventArgs(newAbbreviationModel));

            var abbreviationsList = Model.ActiveSubList.ActivePreset.Abbreviations.ToList();

            abbreviationsBindingSource.DataSource = abbreviationsList;
            newAbbreviationBindingSource.DataSource = new AbbreviationModel(Model.ActiveSubList.ActivePreset.CollectionDomainModel);

            // Focus returns to the abbreviation box, ready for the next entry.
            tbAbbreviationAdd.Focus();
        }

        internal void NewPresetButton_Click(object sender, System.EventArgs e)
        {
            AddPresetActivated?.Invoke(
                this,
                new ControllerActionEventArgs());
        }

        internal void BtnBack_Click(object sender, System.EventArgs e)
        {
            GoBackActivated?.Invoke(
                this,
                new ControllerActionEventArgs());
        }

        internal void DgvRemoveAbbreviation_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Header clicks carry RowIndex -1 and are ignored, and only the button column removes
        /// anything. The row index addresses the binding source, so it matches the filtered list
        /// while a search is active. Example: clicking X on the third visible row gives RowIndex 2,
        /// and abbreviationsBindingSource[2] is the model removed.
        /// </summary>
        internal void AbbreviationsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            var dgv = (DataGridView)sender;
            var cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.OwningColumn.CellType == typeof(DataGridViewButtonCell))
            {
                var abbreviationModel = abbreviationsBindingSource[e.RowIndex] as AbbreviationModel;
                // Listeners are told before the row leaves the binding source and the preset's
                // collection, then the editor model is renewed.
                RemoveAbbreviationActivated(
                    this,
                    new AbbreviationModelEventArgs(abbreviationModel));
                this.abbreviationsBindingSource.RemoveAt(e.RowIndex);
                Model.ActiveSubList.ActivePreset.Abbreviations.Remove(abbreviationModel);
                newAbbreviationBindingSource.DataSource = new AbbreviationModel(Model.ActiveSubList.ActivePreset.CollectionDomainModel);
            }
        }

        internal void BtnListDelete_Click(object sender, System.EventArgs e)
        {
            DeleteListActivated?.Invoke(this, new ObjectIdentifierEventArgs(Model.Name));
        }

        internal void BtnListAction_Click(object sender, System.EventArgs e)
        {
            // Both action buttons share one placement routine and differ only in the menu shown.
            this.OpenActionButtonMenu(sender, e, this.listContextMenuStrip);
        }

        internal void TsmiListExport_Click(object sender, System.EventArgs e)
        {
            // Nothing is written unless the user confirms the dialog; the whole domain list then
            // goes to the chosen file.
            if (listSaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            Models.Serializer.Save(listSaveFileDialog.FileName, Model.ListDomainModel);

        }

        internal void BtnPresetActions_Click(object sender, System.EventArgs e)
        {
            OpenActionButtonMenu(sender, e, this.subListContextMenuStrip);
        }

        /// <summary>
        /// Listeners receive the combo box text as the preset name. The box is then bound to a new
        /// list of the domain presets instead of presetsBindingSource, and the first entry is
        /// selected, which needs at least one preset left. Setting SelectedIndex from code raises
        /// no SelectionChangeCommitted, so the grid is reloaded here.
        /// </summary>
        internal void TsmiPresetDelete_Click(object sender, System.EventArgs e)
        {
            DeletePresetActivated?.Invoke(this, new ObjectIdentifierEventArgs(cmbPresets.Text));
            cmbPresets.DataSource = Model.ListDomainModel.ActiveSubList.Presets.Items.ToList();
            cmbPresets.SelectedIndex = 0;
            abbreviationsBindingSource.DataSource = Model.ActiveSubList.ActivePreset.Abbreviations.ToList();
        }

        /// <summary>
        /// Shows the menu at the button's top-right corner by converting (Width, 0) from button to
        /// screen coordinates. Example: a 30-pixel-wide button whose top-left sits at screen (100,
        /// 200) shows its menu at (130, 200).
        /// </summary>
        internal void OpenActionButtonMenu(object sender, System.EventArgs e, ContextMenuStrip cms)
        {
            var btn = (Button)sender;

            Point buttonCoords = new Point(btn.Width, 0);

            buttonCoords = btn.PointToScreen(buttonCoords);

            cms.Show(buttonCoords);
        }

        /// <summary>
        /// Case-insensitive substring match on either field. Example: the query "BR" keeps
        /// abbreviation "brb" and full text "Bring". An empty query keeps every row, since IndexOf
        /// of an empty string is 0. The grid gets a copied list, so later changes to the preset's
        /// collection appear only when a handler rebinds the grid.
        /// </summary>
        internal void TbSearch_TextChanged(object sender, System.EventArgs e)
        {
            var filteredAbbreviations = Model.ActiveSubList.ActivePreset.Abbreviations.Where(x => x.Abbreviation.IndexOf(tbSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0 || x.FullText.IndexOf(tbSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            abbreviationsBindingSource.DataSource = filteredAbbreviations;
        }

        /// <summary>
        /// Clearing raises TextChanged, and the other handlers call this to reload the grid with
        /// the whole preset.
        /// </summary>
        internal void BtnClearSearch_Click(object sender, System.EventArgs e)
        {
            tbSearch.Clear();
        }

        /// <summary>
        /// Fires for user picks only, not for the SelectedItem assignments elsewhere. The preset is
        /// found by name, but the grid then binds ActivePreset, so it shows the picked preset only
        /// once a listener has made it active.
        /// </summary>
        internal void CmbPresets_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(cmbPresets.Text))
            {
                var changedPreset = Model.ActiveSubList.Presets.FirstOrDefault(x => x.Name == cmbPresets.Text);
                ChangePresetActivated?.Invoke(this, new PresetModelEventArgs(changedPreset));
                abbreviationsBindingSource.DataSource = Model.ActiveSubList.ActivePreset.Abbreviations;
            }
        }

        internal void TsmiPresetExport_Click(object sender, System.EventArgs e)
        {
            if (presetSaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // The preset written is looked up by the active name in the domain sub-list, not taken
            // from the combo box.
            var activePresetName = Model.ListDomainModel.ActiveSubList.ActivePresetName;
            Models.Serializer.Save(presetSaveFileDialog.FileName, Model.ListDomainModel.ActiveSubList.Presets.Items.FirstOrDefault(x => x.Name == activePresetName));
        }

        /// <summary>
        /// Accepts only files ending in .json, compared case-insensitively, and warns otherwise. A
        /// load failure is reported and marked by clearing Name, and a null result from Load also
        /// ends the import. The preset then joins the active sub-list, replacing a same-named one
        /// only if the user agrees.
        /// </summary>
        internal void TsmiPresetImport_Click(object sender, System.EventArgs e)
        {
            if (presetOpenFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // Starts as an empty domain preset so the catch block has an object whose Name it can
            // clear.
            var domainPresetFromFile = new PresetDomainModel();
            var fileExtension = Path.GetExtension(presetOpenFileDialog.FileName);
            if (!fileExtension.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                // Register and Unregister bracket each MessageBox.Show; every path in this method
                // that registers also unregisters before leaving.
                MessageBoxManager.Register();

                MessageBox.Show(string.IsNullOrEmpty(fileExtension) ?
                rm.GetString("FileHasNoExtension") :
                rm.GetString("WrongExtesion1") + fileExtension + rm.GetString("WrongExtension2"),
                rm.GetString("Warning"),
                MessageBoxButtons.OK);

                MessageBoxManager.Unregister();
                return;
            }
            try
            {
                domainPresetFromFile = Models.Serializer.Load<PresetDomainModel>(presetOpenFileDialog.FileName);
            }
            catch
            {
                MessageBoxManager.Register();

                MessageBox.Show(Path.GetFileNameWithoutExtension(presetOpenFileDialog.FileName) + rm.GetString("FileIsNotProperlyFormated"),
                    rm.GetString("Warning"),
                    MessageBoxButtons.OK);
                // A null Name is the failure marker the check below tests.
                domainPresetFromFile.Name = null;

                MessageBoxManager.Unregister();
            }

            if (domainPresetFromFile == null || domainPresetFromFile.Name == null)
            {
                return;
            }

            // The view model copies the name and domain collection, and its abbreviations are
            // built from a new collection wrapper over the same Items.
            var presetModel = new PresetModel(domainPresetFromFile.Name);

            presetModel.Name = domainPresetFromFile.Name;
            presetModel.CollectionDomainModel = domainPresetFromFile.Abbreviations;
            presetModel.Abbreviations = new ObservableCollection<AbbreviationModel>(AbbreviationModel.FromDomainModel(new AbbreviationCollectionDomainModel { Items = domainPresetFromFile.Abbreviations.Items }));

            var dialogResult = DialogResult.None;

            var activeSubList = Model.ListDomainModel.ActiveSubList;

            // check if there is already preset with such name
            var existingDomainPreset = activeSubList.Presets.Items.FirstOrDefault(x => x.Name == presetModel.Name);
            if (existingDomainPreset != null)
            {
                MessageBoxManager.Register();

                // Yes replaces the existing preset; No leaves both preset lists as they were.
                dialogResult = MessageBox.Show(rm.GetString("ThereIsAlreadyPreset") + domainPresetFromFile.Name + rm.GetString("ThereIsAlreadyPreset2"),
                  rm.GetString("Warning"), MessageBoxButtons.YesNo);

                if (dialogResult == DialogResult.Yes)
                {
                    // The old domain preset leaves through listeners and its view model is removed
                    // by name, then the imported preset is added through both, in the same order
                    // as the branch without a conflict.
                    PresetModelRemove?.Invoke(this, new PresetDomainModelEventArgs(existingDomainPreset));
                    var existingPreset = Model.ActiveSubList.Presets.FirstOrDefault(x => x.Name == existingDomainPreset.Name);

                    if (existingPreset != null)
                    {
                        Model.ActiveSubList.Presets.Remove(existingPreset);
                    }

                    PresetModelAdd?.Invoke(this, new PresetDomainModelEventArgs(domainPresetFromFile));
                    // ActivePreset is set before the add, so the combo box selection and the grid
                    // below already read the imported preset.
                    Model.ActiveSubList.ActivePreset = presetModel;
                    Model.ActiveSubList.Presets.Add(presetModel);
                    presetsBindingSource.DataSource = Model.ActiveSubList.Presets;
                    // The same collection set again raises no reset, and Mono's box keeps its own
                    // copy of the items, so the box is refreshed to find the imported preset.
                    presetsBindingSource.ResetBindings(false);
                    cmbPresets.SelectedItem = Model.ActiveSubList.ActivePreset;
                    if (!string.IsNullOrEmpty(tbSearch.Text))
                    {
                        BtnClearSearch_Click(sender, e);
                    }
                    else
                    {
                        abbreviationsBindingSource.DataSource = Model.ActiveSubList.ActivePreset.Abbreviations;
                    }
                    newAbbreviationBindingSource.DataSource = new AbbreviationModel(Model.ActiveSubList.ActivePreset.CollectionDomainModel);

                    MessageBoxManager.Unregister();
                }
                else
                {
                    MessageBoxManager.Unregister();
                    return;
                }
            }
            else
            {
                // Same steps as the replace branch, without removing anything and with no message
                // box open.
                PresetModelAdd?.Invoke(this, new PresetDomainModelEventArgs(domainPresetFromFile));
                Model.ActiveSubList.ActivePreset = presetModel;
                Model.ActiveSubList.Presets.Add(presetModel);
                presetsBindingSource.DataSource = Model.ActiveSubList.Presets;
                presetsBindingSource.ResetBindings(false);
                cmbPresets.SelectedItem = Model.ActiveSubList.ActivePreset;
                if (!string.IsNullOrEmpty(tbSearch.Text))
                {
                    BtnClearSearch_Click(sender, e);
                }
                else
                {
                    abbreviationsBindingSource.DataSource = Model.ActiveSubList.ActivePreset.Abbreviations;
                }
                newAbbreviationBindingSource.DataSource = new AbbreviationModel(Model.ActiveSubList.ActivePreset.CollectionDomainModel);
            }
        }

        #region Windows Form Desginer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container owns the binding sources and context menus created with it, so
        /// disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds, lays out and localizes the controls and wires the click, text and selection
        /// handlers; CurrentChanged is subscribed in Bind instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListCollectionView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnListActions = new System.Windows.Forms.Button();
            this.btnListDelete = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lbListName = new System.Windows.Forms.Label();
            this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.abbreviationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.presetsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.subListsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.listContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiListExport = new System.Windows.Forms.ToolStripMenuItem();
            this.subListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiPresetImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPresetExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPresetDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.subListTabControl = new System.Windows.Forms.TabControl();
            this.lbShortfromsPreset = new System.Windows.Forms.Label();
            this.cmbPresets = new System.Windows.Forms.ComboBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.tbAbbreviationAdd = new System.Windows.Forms.TextBox();
            this.newAbbreviationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tbFullTextAdd = new System.Windows.Forms.TextBox();
            this.addAbbrevationButton = new System.Windows.Forms.Button();
            this.btnPresetActions = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.newPresetButton = new System.Windows.Forms.Button();
            this.abbreviationsDataGridView = new System.Windows.Forms.DataGridView();
            this.Abbreviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OverideCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Delete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.errorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isValidDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.listSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.presetSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.presetOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abbreviationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subListsBindingSource)).BeginInit();
            this.listContextMenuStrip.SuspendLayout();
            this.subListContextMenuStrip.SuspendLayout();
            this.subListTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newAbbreviationBindingSource)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.abbreviationsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnListActions);
            this.panel1.Controls.Add(this.btnListDelete);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Controls.Add(this.lbListName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnListActions
            // 
            resources.ApplyResources(this.btnListActions, "btnListActions");
            this.btnListActions.Image = global::BeltaFen.Desktop.Properties.Resources.down_chevron;
            this.btnListActions.Name = "btnListActions";
            this.btnListActions.UseVisualStyleBackColor = true;
            this.btnListActions.Click += new System.EventHandler(this.BtnListAction_Click);
            // 
            // btnListDelete
            // 
            resources.ApplyResources(this.btnListDelete, "btnListDelete");
            this.btnListDelete.Name = "btnListDelete";
            this.btnListDelete.UseVisualStyleBackColor = true;
            this.btnListDelete.Click += new System.EventHandler(this.BtnListDelete_Click);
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
            // lbListName
            // 
            resources.ApplyResources(this.lbListName, "lbListName");
            this.lbListName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mainBindingSource, "Name", true));
            this.lbListName.Name = "lbListName";
            // 
            // mainBindingSource
            // 
            this.mainBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.List.Main.ListModel);
            // 
            // categoriesBindingSource
            // 
            this.categoriesBindingSource.DataMember = "Categories";
            this.categoriesBindingSource.DataSource = this.mainBindingSource;
            // 
            // abbreviationsBindingSource
            // 
            this.abbreviationsBindingSource.DataMember = "Abbreviations";
            this.abbreviationsBindingSource.DataSource = this.presetsBindingSource;
            // 
            // presetsBindingSource
            // 
            this.presetsBindingSource.DataMember = "Presets";
            this.presetsBindingSource.DataSource = this.subListsBindingSource;
            // 
            // subListsBindingSource
            // 
            this.subListsBindingSource.DataMember = "ActiveSubList";
            this.subListsBindingSource.DataSource = this.mainBindingSource;
            // 
            // listContextMenuStrip
            // 
            this.listContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.listContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiListExport});
            this.listContextMenuStrip.Name = "cmsListActions";
            this.listContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            resources.ApplyResources(this.listContextMenuStrip, "listContextMenuStrip");
            // 
            // tsmiListExport
            // 
            this.tsmiListExport.Image = global::BeltaFen.Desktop.Properties.Resources.export;
            this.tsmiListExport.Name = "tsmiListExport";
            resources.ApplyResources(this.tsmiListExport, "tsmiListExport");
            this.tsmiListExport.Click += new System.EventHandler(this.TsmiListExport_Click);
            // 
            // subListContextMenuStrip
            // 
            this.subListContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.subListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPresetImport,
            this.tsmiPresetExport,
            this.tsmiPresetDelete});
            this.subListContextMenuStrip.Name = "cmsShortForms";
            resources.ApplyResources(this.subListContextMenuStrip, "subListContextMenuStrip");
            // 
            // tsmiPresetImport
            // 
            this.tsmiPresetImport.Image = global::BeltaFen.Desktop.Properties.Resources.import;
            this.tsmiPresetImport.Name = "tsmiPresetImport";
            resources.ApplyResources(this.tsmiPresetImport, "tsmiPresetImport");
            this.tsmiPresetImport.Click += new System.EventHandler(this.TsmiPresetImport_Click);
            // 
            // tsmiPresetExport
            // 
            this.tsmiPresetExport.Image = global::BeltaFen.Desktop.Properties.Resources.export;
            this.tsmiPresetExport.Name = "tsmiPresetExport";
            resources.ApplyResources(this.tsmiPresetExport, "tsmiPresetExport");
            this.tsmiPresetExport.Click += new System.EventHandler(this.TsmiPresetExport_Click);
            // 
            // tsmiPresetDelete
            // 
            this.tsmiPresetDelete.Image = global::BeltaFen.Desktop.Properties.Resources.delete;
            this.tsmiPresetDelete.Name = "tsmiPresetDelete";
            resources.ApplyResources(this.tsmiPresetDelete, "tsmiPresetDelete");
            this.tsmiPresetDelete.Click += new System.EventHandler(this.TsmiPresetDelete_Click);
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Tag = "";
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Tag = "";
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Tag = "";
            // 
            // subListTabControl
            // 
            this.subListTabControl.Controls.Add(this.tabPage1);
            this.subListTabControl.Controls.Add(this.tabPage2);
            this.subListTabControl.Controls.Add(this.tabPage3);
            resources.ApplyResources(this.subListTabControl, "subListTabControl");
            this.subListTabControl.Name = "subListTabControl";
            this.subListTabControl.SelectedIndex = 0;
            this.subListTabControl.SelectedIndexChanged += new System.EventHandler(this.SubListTabControl_SelectedIndexChanged);
            // 
            // lbShortfromsPreset
            // 
            resources.ApplyResources(this.lbShortfromsPreset, "lbShortfromsPreset");
            this.lbShortfromsPreset.Name = "lbShortfromsPreset";
            // 
            // cmbPresets
            // 
            resources.ApplyResources(this.cmbPresets, "cmbPresets");
            this.cmbPresets.DataSource = this.presetsBindingSource;
            this.cmbPresets.DisplayMember = "Name";
            this.cmbPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPresets.FormattingEnabled = true;
            this.cmbPresets.Name = "cmbPresets";
            this.cmbPresets.ValueMember = "Name";
            this.cmbPresets.SelectionChangeCommitted += new System.EventHandler(this.CmbPresets_SelectionChangeCommitted);
            // 
            // tbSearch
            // 
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextChanged += new System.EventHandler(this.TbSearch_TextChanged);
            // 
            // tbAbbreviationAdd
            // 
            resources.ApplyResources(this.tbAbbreviationAdd, "tbAbbreviationAdd");
            this.tbAbbreviationAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.newAbbreviationBindingSource, "Abbreviation", true));
            this.tbAbbreviationAdd.Name = "tbAbbreviationAdd";
            // 
            // newAbbreviationBindingSource
            // 
            this.newAbbreviationBindingSource.DataMember = "Abbreviations";
            this.newAbbreviationBindingSource.DataSource = this.presetsBindingSource;
            // 
            // tbFullTextAdd
            // 
            resources.ApplyResources(this.tbFullTextAdd, "tbFullTextAdd");
            this.tbFullTextAdd.BackColor = System.Drawing.SystemColors.Window;
            this.tbFullTextAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.newAbbreviationBindingSource, "FullText", true));
            this.tbFullTextAdd.Name = "tbFullTextAdd";
            // 
            // addAbbrevationButton
            // 
            resources.ApplyResources(this.addAbbrevationButton, "addAbbrevationButton");
            this.addAbbrevationButton.Name = "addAbbrevationButton";
            this.addAbbrevationButton.UseVisualStyleBackColor = true;
            this.addAbbrevationButton.Click += new System.EventHandler(this.AddAbbrevationButton_Click);
            // 
            // btnPresetActions
            // 
            resources.ApplyResources(this.btnPresetActions, "btnPresetActions");
            this.btnPresetActions.Image = global::BeltaFen.Desktop.Properties.Resources.down_chevron;
            this.btnPresetActions.Name = "btnPresetActions";
            this.btnPresetActions.UseVisualStyleBackColor = true;
            this.btnPresetActions.Click += new System.EventHandler(this.BtnPresetActions_Click);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.btnClearSearch);
            this.panel2.Controls.Add(this.btnPresetActions);
            this.panel2.Controls.Add(this.newPresetButton);
            this.panel2.Controls.Add(this.abbreviationsDataGridView);
            this.panel2.Controls.Add(this.addAbbrevationButton);
            this.panel2.Controls.Add(this.tbFullTextAdd);
            this.panel2.Controls.Add(this.tbAbbreviationAdd);
            this.panel2.Controls.Add(this.tbSearch);
            this.panel2.Controls.Add(this.cmbPresets);
            this.panel2.Controls.Add(this.lbShortfromsPreset);
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnClearSearch
            // 
            resources.ApplyResources(this.btnClearSearch, "btnClearSearch");
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.UseVisualStyleBackColor = true;
            this.btnClearSearch.Click += new System.EventHandler(this.BtnClearSearch_Click);
            // 
            // newPresetButton
            // 
            resources.ApplyResources(this.newPresetButton, "newPresetButton");
            this.newPresetButton.Name = "newPresetButton";
            this.newPresetButton.UseVisualStyleBackColor = true;
            this.newPresetButton.Click += new System.EventHandler(this.NewPresetButton_Click);
            // 
            // abbreviationsDataGridView
            // 
            this.abbreviationsDataGridView.AllowUserToAddRows = false;
            resources.ApplyResources(this.abbreviationsDataGridView, "abbreviationsDataGridView");
            this.abbreviationsDataGridView.AutoGenerateColumns = false;
            this.abbreviationsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.abbreviationsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Abbreviation,
            this.FullText,
            this.OverideCategory,
            this.Delete,
            this.errorDataGridViewTextBoxColumn,
            this.isValidDataGridViewCheckBoxColumn});
            this.abbreviationsDataGridView.DataSource = this.abbreviationsBindingSource;
            this.abbreviationsDataGridView.Name = "abbreviationsDataGridView";
            this.abbreviationsDataGridView.RowHeadersVisible = false;
            this.abbreviationsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AbbreviationsDataGridView_CellContentClick);
            // 
            // Abbreviation
            // 
            this.Abbreviation.DataPropertyName = "Abbreviation";
            resources.ApplyResources(this.Abbreviation, "Abbreviation");
            this.Abbreviation.Name = "Abbreviation";
            // 
            // FullText
            // 
            this.FullText.DataPropertyName = "FullText";
            resources.ApplyResources(this.FullText, "FullText");
            this.FullText.Name = "FullText";
            // 
            // OverideCategory
            // 
            this.OverideCategory.DataPropertyName = "OverideCategory";
            resources.ApplyResources(this.OverideCategory, "OverideCategory");
            this.OverideCategory.Name = "OverideCategory";
            this.OverideCategory.ReadOnly = true;
            // 
            // Delete
            // 
            this.Delete.DataPropertyName = "Delete";
            resources.ApplyResources(this.Delete, "Delete");
            this.Delete.Name = "Delete";
            this.Delete.Text = "X";
            this.Delete.UseColumnTextForButtonValue = true;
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
            // listSaveFileDialog
            // 
            resources.ApplyResources(this.listSaveFileDialog, "listSaveFileDialog");
            // 
            // presetSaveFileDialog
            // 
            resources.ApplyResources(this.presetSaveFileDialog, "presetSaveFileDialog");
            // 
            // presetOpenFileDialog
            // 
            resources.ApplyResources(this.presetOpenFileDialog, "presetOpenFileDialog");
            // 
            // ListCollectionView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.subListTabControl);
            this.Controls.Add(this.panel1);
            this.Name = "ListCollectionView";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abbreviationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subListsBindingSource)).EndInit();
            this.listContextMenuStrip.ResumeLayout(false);
            this.subListContextMenuStrip.ResumeLayout(false);
            this.subListTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.newAbbreviationBindingSource)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.abbreviationsDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
