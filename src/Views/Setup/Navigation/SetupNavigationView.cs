using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Native;
using BeltaFen.Desktop.Views.Setup.Navigation.EventArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    internal partial class SetupNavigationView : ViewBase
    {
        #region Native Window Messages

        /// <summary>
        /// Window message used to set a grey "search" placeholder in a textbox.
        /// </summary>
        const int EM_SETCUEBANNER = 0x1501;

        #endregion

        #region Members

        List<Form> screenIdentificationForms;

        /// <summary>
        /// Each view has its own timers, wired to its own handlers.
        /// </summary>
        private Timer _glowTimer;
        private Timer _identifyMonitorsTimer;

        TimeSpan _glowCountdownClock = TimeSpan.Zero;
        TimeSpan _countdownClock = TimeSpan.Zero;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the combination of Keyboard Device and KeyboardCaptioner is changed, so the
        /// Captioner's list can be saved in that KeyboardDevice's settings.
        /// </summary>
        internal event EventHandler<SetupNavigationListModelEventArgs> ListForCaptionerChanged;

        /// <summary>
        /// Raised when the Visibility setting per ScreenType is changed.
        /// </summary>
        internal event EventHandler<SetupNavigationScreenStatusModelEventArgs> ScreenStatusChanged;

        /// <summary>
        /// Raised when the Screens have changed.
        /// </summary>
        internal event EventHandler<OutputDeviceEventArgs> ScreensChanged;

        /// <summary>
        /// Raised when the name of a keyboard is changed.
        /// </summary>
        internal event EventHandler<SetupNavigationKeyboardModelEventArgs> KeyboardNameChanged;

        /// <summary>
        /// Raised when a keyboard changes which captioner they are now using.
        /// </summary>
        internal event EventHandler<SetupNavigationKeyboardModelEventArgs> CaptionerForKeyboardChanged;

        /// <summary>
        /// Activates the AddEditCaptioner form allowing the user to edit their captioner information
        /// including Name, Area and OnlineStatus.
        /// </summary>
        internal event EventHandler<Views.EventArgs.ObjectNumberEventArgs> EditCaptionerActivated;

        /// <summary>
        /// Allows you to add a new captioner that is fully captioned and is ready for adding to the Captioners DataGridView.
        /// </summary>
        internal event EventHandler<SetupNavigationCaptionerModelEventArgs> AddCaptionerActivated;

        /// <summary>
        /// Raised when the name of a captioner is changed.
        /// </summary>
        internal event EventHandler<SetupNavigationCaptionerModelEventArgs> CaptionerNameChanged;

        /// <summary>
        /// Raised when the Area setting for a captioner is changed.
        /// </summary>
        internal event EventHandler<SetupNavigationCaptionerModelEventArgs> CaptionerAreaChanged;

        #endregion

        #region Properties

        /// <summary>The model is set by this view's base class constructors.</summary>
        internal SetupNavigationModel Model => base.Model as SetupNavigationModel;

        #endregion

        private readonly ComponentResourceManager rm = new ComponentResourceManager(typeof(SetupNavigationView));

        #region Constructors

        internal SetupNavigationView(SetupNavigationModel model, ViewAreaTypes areaType)
            : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            ApplicationContext.Instance.MainController.Input.DevicesChanged += Input_DevicesChanged;

            InitializeComponent();

            // add placeholder text to textboxes
            User32.SendMessage(tbSearchCaptioners.Handle, EM_SETCUEBANNER, 0, rm.GetString("SearchCaptionersText"));
            // Passing 0 as wParam hides the cue text while the textbox has focus.
            User32.SendMessage(tbSearchKeyboards.Handle, EM_SETCUEBANNER, 0, rm.GetString("SearchKeyboardsText"));

            // initialize the WinForms DataSource interfaces for WinForms DataBinding
            mainBindingSource.DataSource = Model;
            // Mono's BindingSource drops a DataMember given before its parent's DataSource, and does
            // not follow the model's changes: the members are given again, and once a change of the
            // captioners, keyboards or screens is done, the lists that follow them are read again.
            listItemsBindingSource.DataMember = "Lists";
            captionersBindingSource.DataMember = "Captioners";
            captionerStatusFilterBindingSource.DataMember = "CaptionerStatuses";
            listFilterBindingSource.DataMember = "ListFilter";
            addCaptionerBindingSource.DataMember = "Captioners";
            keyboardCaptionersBindingSource.DataMember = "KeyboardCaptioners";
            keyboardsBindingSource.DataMember = "Keyboards";
            keyboardCaptionerFilterBindingSource.DataMember = "KeyboardCaptionerFilter";
            monitorStatusesBindingSource.DataMember = "MonitorStatuses";
            monitorBindingSource.DataMember = "Screens";
            areasBindingSource.DataMember = "Areas";
            Model.PropertyChanged += (sender, e) => { if (Created && (e.PropertyName == nameof(Model.Keyboards) || e.PropertyName == nameof(Model.Screens))) BeginInvoke((Action)ResetLists); };
            // The captioners' filter runs again too, as a grid that no captioner matched is unbound.
            Model.Captioners.CollectionChanged += (sender, e) => { if (Created) BeginInvoke((Action)(() => { ResetLists(); FilterCaptioners(sender, e); })); };
            // Mono's combo box cells show and parse the stored value, not the display member, so
            // the areas are listed by their numbers.
            Area.DisplayMember = "Key";
            // Mono fills a combo box from its data source only when the box's binding context
            // changes, which adding the view to the window no longer does: the view gets its own
            // context here, once the lists are bound.
            BindingContext = new BindingContext();
            // Form 0 (Tag 1) is used for the primary screen and form 1 (Tag 2) for any other; the
            // same two forms are reused on each identification.
            screenIdentificationForms = new List<Form> { new Form() { Name = "1", Tag = 1 }, new Form() { Name = "2", Tag = 2 } };

            // prepare identify monitors timer and store our initial time
            _identifyMonitorsTimer = new Timer { Interval = (int)TimeSpan.FromSeconds(3).TotalMilliseconds };
            _identifyMonitorsTimer.Tick += IdentifyMonitorsTimer_Tick;

            // prepare typing suggestions "glow" timer
            _glowTimer = new Timer { Interval = (int)TimeSpan.FromSeconds(0.2).TotalMilliseconds };
            _glowTimer.Tick += GlowTimer_Tick;

            // listen to events lower than the View reports to
            Model.ScreenDeviceCollectionDomainModel.CollectionChanged += Screens_CollectionChanged;

            // listen for changes in DataGridView cell values that need to invoke informational events
            dgvKeyboards.CurrentCellDirtyStateChanged += DgvKeyboards_CurrentCellDirtyStateChanged;
            dgvKeyboards.CellValueChanged += DgvKeyboards_CellValueChanged;
            dgvCaptioners.CurrentCellDirtyStateChanged += DgvCaptioners_CurrentCellDirtyStateChanged;
            dgvCaptioners.CellValueChanged += DgCaptioners_CellValueChanged;
            dgvMonitors.CurrentCellDirtyStateChanged += DgvMonitors_CurrentCellDirtyStateChanged;
            dgvMonitors.CellValueChanged += DgvMonitors_CellValueChanged;
            dgvCaptionerAreas.CurrentCellDirtyStateChanged += DgvCaptionerAreas_CurrentCellDirtyStateChanged;
            dgvCaptionerAreas.CellValueChanged += DgvCaptionerAreas_CellValueChanged;
            // Under Mono a combo box cell's edit starts on its column's last pick: it is set to the cell's value (none: the first entry).
            foreach (var grid in new[] { dgvCaptioners, dgvKeyboards, dgvMonitors, dgvCaptionerAreas })
                grid.EditingControlShowing += (sender, e) => { if (e.Control is ComboBox box) box.SelectedIndex = Math.Max(0, box.FindStringExact(grid.CurrentCell.FormattedValue as string)); };

            // listen for user typing events
            Desktop.EventArgs.HighlightKeyboardEventArgs.OnHighlightKeyboardEvent += HighlightKeyboardEventArgs_OnHighlightKeyboardEvent;
            dgvCaptioners.DataError += Dgv_DataError;
            dgvKeyboards.DataError += Dgv_DataError;
            dgvMonitors.DataError += Dgv_DataError;
            dgvCaptionerAreas.DataError += Dgv_DataError;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Perform all role-based data-binding, security and behavioural assignments or changes here.
        /// </summary>
        internal override void Bind()
        {
            // The base class binds first, so the model collections exist before the labels read
            // their counts.
            base.Bind();

            Setup();
        }

        private void Setup()
        {
            // The plural suffix is added only for counts above 1. For example, 2 keyboards gives
            // "Found 2 Keyboard" plus the suffix, while 0 or 1 uses the singular.
            lbKeyboards.Text = rm.GetString("Found") + " " + Model.Keyboards.Count.ToString() + " " + rm.GetString("Keyboard") + (Model.Keyboards.Count > 1 ? rm.GetString("Pluralization") : "");
            lbMonitors.Text = rm.GetString("Found") + " " + Model.Screens.Count.ToString() + " " + rm.GetString("Monitor") + (Model.Screens.Count > 1 ? rm.GetString("Pluralization") : "");

            // A fresh, empty captioner model backs the add textbox, linked to the shared captioner
            // collection.
            addCaptionerBindingSource.DataSource = new SetupNavigationCaptionerModel(Model.CaptionerCollectionDomainModel);
        }

        /// <summary>
        /// Points the lists that follow the captioners, keyboards and screens at the model's current
        /// collections and reads them again (see the constructor).
        /// </summary>
        private void ResetLists()
        {
            captionersBindingSource.DataSource = Model.Captioners;
            keyboardCaptionersBindingSource.DataSource = Model.KeyboardCaptioners;
            keyboardsBindingSource.DataSource = Model.Keyboards;
            monitorBindingSource.DataSource = Model.Screens;
            keyboardCaptionerFilterBindingSource.DataSource = Model.KeyboardCaptionerFilter;
            foreach (BindingSource source in new[] { captionersBindingSource, keyboardCaptionersBindingSource, keyboardsBindingSource, monitorBindingSource, keyboardCaptionerFilterBindingSource })
            {
                source.ResetBindings(false);
            }
        }

        private void Dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // prevent errors showing on screen
        }

        #region Captioners Tab

        /// <summary>
        /// When the user clicks 'Add Captioner' the control does up to 3 things:
        /// (1) ensures the newly created captioner is valid.
        /// (2) raises an event to inform the Application model and to open the Add/Edit form.
        /// (3) reinitializes itself, resetting these object property values, and remove all validation errors.
        /// </summary>
        private void AddCaptionerButton_Click(object sender, System.EventArgs e)
        {
            // (1)
            var newCaptioner = addCaptionerBindingSource.DataSource as SetupNavigationCaptionerModel;
            if (newCaptioner != null && !newCaptioner.IsValid) return;
            else
            {
                // (2)
                AddCaptionerActivated?.Invoke(this, new SetupNavigationCaptionerModelEventArgs(newCaptioner));

                // (3)
                addCaptionerBindingSource.DataSource = new SetupNavigationCaptionerModel(newCaptioner.CollectionDomainModel);
            }
        }

        /// <summary>
        /// When one of the filter controls changes the filter data model, filter the captioners visible in the dgv.
        /// </summary>
        private void FilterCaptioners(object sender, System.EventArgs e)
        {
            // No filtering is done until the status combobox has a selected value, which stays
            // null until its binding source is filled.
            if (cmbCaptionerStatusFilter.SelectedValue != null)
            {
                // get OnlineStatusType from filter controls
                Enum.TryParse(cmbCaptionerStatusFilter.SelectedValue.ToString(), out OnlineStatusType selectedStatusType);

                // find all captioner ID values for those that match the data filter model using linq
                var matchingCaptioners =
                    from c in Model.Captioners
                    where (string.IsNullOrEmpty(tbSearchCaptioners.Text) || c.Name.IndexOf(tbSearchCaptioners.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                        && (cmbListFilter.SelectedValue == null || c.ListName == cmbListFilter.SelectedValue.ToString())
                        && (selectedStatusType == OnlineStatusType.Any || c.StatusType == selectedStatusType)
                    select c.Id;

                // WinForms will not hide the row that holds the grid's current cell, so the
                // current cell is cleared before any row is hidden.
                // Under Mono a cell made current starts an edit that takes the focus from the search box.
                dgvCaptioners.EditMode = DataGridViewEditMode.EditProgrammatically;
                // Under Mono the row at the binding position cannot be hidden: with no match the grid is unbound.
                dgvCaptioners.DataSource = matchingCaptioners.Any() ? captionersBindingSource : null;
                if (matchingCaptioners.Any())
                {
                    // Mono will not hide the row at the binding position either, nor move it to a
                    // hidden row, so a matching captioner is shown and made the current one first.
                    int first = Model.Captioners.IndexOf(Model.Captioners.First(c => matchingCaptioners.Contains(c.Id)));
                    dgvCaptioners.Rows[first].Visible = true;
                    captionersBindingSource.Position = first;
                    dgvCaptioners.CurrentCell = null;
                }
                dgvCaptioners.EditMode = DataGridViewEditMode.EditOnEnter;

                // suspend binding while the row visibility is changed
                captionersBindingSource.SuspendBinding();

                // using a for loop instead of foreach due to read-only side effects in WinForms
                for (int i = 0; i < dgvCaptioners.Rows.Count; i++)
                {
                    DataGridViewRow row = dgvCaptioners.Rows[i];
                    // The LINQ query is deferred, so it is evaluated again for every row; each row
                    // stays visible only if its Id is among the matches.
                    row.Visible = matchingCaptioners.Contains((int)row.Cells["Id"].Value);
                }

                captionersBindingSource.ResumeBinding();
            }
        }

        /// <summary>
        /// Resets Filter Lists combobox to SelectAll
        /// </summary>
        private void BtnClearCaptionerListFilter_Click(object sender, System.EventArgs e)
        {
            // Index 0 is the first entry of the list filter, which the summary calls Select All.
            cmbListFilter.SelectedIndex = 0;
            FilterCaptioners(sender, e);
        }

        /// <summary>
        /// Resets Filter Status combobox to SelectAll
        /// </summary>
        private void BtnClearCaptionerStatusFilter_Click(object sender, System.EventArgs e)
        {
            cmbCaptionerStatusFilter.SelectedIndex = 0;
            FilterCaptioners(sender, e);
        }

        /// <summary>
        /// Resets the search textbox for Captioners
        /// </summary>
        private void BtnClearCaptionerSearch_Click(object sender, System.EventArgs e)
        {
            tbSearchCaptioners.Text = string.Empty;
            FilterCaptioners(sender, e);
        }

        /// <summary>
        /// Commits the changes to the list of Captioners the
        /// user has made so that the validation can be run and checked
        /// </summary>
        private void DgvCaptioners_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            //To defend against crashing by clicking the 'Add ...' (IsDefaultDataGridViewCheckBoxColumn) button,
            //we only commit changes on the List column
            var column = dgvCaptioners.Columns[dgvCaptioners.CurrentCell.ColumnIndex];
            // Only combobox cells are committed at once, so a pick raises CellValueChanged
            // straight away. Text cells still commit when the cell is left.
            if (column is DataGridViewComboBoxColumn)
            {
                dgvCaptioners.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The font and colour of the captioner rows can only be
        /// applied once the data is bound.
        /// </summary>
        private void DgvCaptioners_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            SetFontAndColorInCaptionersDGV();
        }

        /// <summary>
        /// Listen for the event in the Captioners DataGridView indicating the user has changed either
        /// the Captioner's name or list assignment so the application can adjust its domain model.
        /// 
        /// A captioner name change updates the matching keyboard captioner entry.
        /// It also updates the matching entry of the keyboards' captioner filter.
        /// A list change involves invoking the <see cref="ListForCaptionerChanged"/> event which will
        /// eventually result in updating the Keyboard's list of areas.
        /// </summary>
        private void DgCaptioners_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            // Cell 3 is the hidden Id column; the columns run name (0), list (1), the "..." button
            // (2), Id (3).
            int captionerId = (int)dataGridView.Rows[e.RowIndex].Cells[3].Value;

            // Single throws if no captioner, or more than one, has this Id, so the grid and the
            // model must hold the same captioners.
            SetupNavigationCaptionerModel captionerModel = Model.Captioners.Single(c => c.Id == captionerId);
            if (captionerModel?.IsValid != true) return;

            switch (e.ColumnIndex)
            {
                case 0: // name
                    // Some effort needs to be put into the KeyboardCaptioners to update the name
                    SetupNavigationKeyboardCaptionerModel keyboardCaptioner = Model.KeyboardCaptioners.SingleOrDefault(k => k.CaptionerId == captionerId);
                    if (keyboardCaptioner != null)
                    {
                        SetupNavigationKeyboardCaptionerFilterModel filterCaptioner = Model.KeyboardCaptionerFilter.First(f => f.Value == keyboardCaptioner.Value);
                        filterCaptioner.Name = captionerModel.Name;
                        filterCaptioner.Value = captionerModel.Name;
                        keyboardCaptioner.Name = captionerModel.Name;
                        keyboardCaptioner.Value = captionerModel.Name;
                    }
                    CaptionerNameChanged?.Invoke(this, new SetupNavigationCaptionerModelEventArgs(captionerModel));
                    break;

                case 1: // list
                    // A captioner with no list is matched against the "- None -" entry, the same
                    // text the list column shows for a null value.
                    string listName = captionerModel.ListName ?? "- None -";

                    SetupNavigationListModel model = Model.Lists.SingleOrDefault(l => l.Name == listName);
                    model.ActiveCaptionerId = captionerId;

                    ListForCaptionerChanged?.Invoke(this, new SetupNavigationListModelEventArgs(data: model));
                    break;
            }
        }

        /// <summary>
        /// Get the Id of the captioner model associated with the selected register.
        /// This has been set to the row in the datagridview selected, so we find row cell with index 3
        /// and then we pass it to EditCaptionerActivated event.
        /// </summary>
        private void CellContent_Click_ActivateEditCaptionerForm(object sender, DataGridViewCellEventArgs e)
        {
            // Columns 0 and 1 are edited in place; only the "..." button (2) and anything to its
            // right open the edit form. Header clicks have a row index of -1.
            if (e.RowIndex < 0 || e.ColumnIndex < 2) // preventing clicking on name and list column
                return;

            // The row comes from the current cell, which EditOnEnter places on the clicked cell.
            var row = ((DataGridView)sender).CurrentCell.RowIndex;
            var captionerId = (int)((DataGridView)sender).Rows[row].Cells[3].Value;

            var model = Model.Captioners.Single(c => c.Id == captionerId);
            EditCaptionerActivated?.Invoke(this, new Views.EventArgs.ObjectNumberEventArgs(model.Id));
        }

        #endregion

        #region Input

        /// <summary>
        /// When the detected input devices change, add captioners that are missing from the navigation
        /// model and reload the keyboards from the domain model.
        /// </summary>
        private void Input_DevicesChanged(object sender, InputDevicesEventArgs e)
        {
            // prevent updates to model keyboards and captioners while we are loading keyboards
            dgvKeyboards.CellValueChanged -= DgvKeyboards_CellValueChanged;
            dgvCaptioners.CellValueChanged -= DgCaptioners_CellValueChanged;

            //We need to know if there are new captioners created, so each gets an area, preventing Area dgc to render an empty row 
            foreach(var captioner in ApplicationContext.Instance.Model.Captioners.Items)
            {
                // Only captioners the navigation model does not yet hold are added, so running
                // this again adds nothing twice.
                if (Model.Captioners.SingleOrDefault(c => c.Id == captioner.Id) == null)
                {
                    var newCaptioner = new SetupNavigationCaptionerModel()
                    {
                        Id = captioner.Id,
                        Name = captioner.Name,
                        ListName = captioner.ListName,
                        IsDefault = captioner.IsDefault,
                        StatusType = captioner.OnlineStatus,
                        Area = captioner.ActiveAreaId,
                        DomainModel = captioner,
                        CollectionDomainModel = Model.CaptionerCollectionDomainModel
                    };

                    Model.Captioners.Add(newCaptioner);
                  
                    //We also want to make sure KeyboardCaptioners and KeyboardCaptionerFilter gets its values
                    Model.KeyboardCaptioners.Add(new SetupNavigationKeyboardCaptionerModel()
                    {
                        CaptionerId = captioner.Id,
                        Name = captioner.Name,
                        Value = captioner.Name
                    });

                    Model.KeyboardCaptionerFilter.Add(new SetupNavigationKeyboardCaptionerFilterModel()
                    {
                        Name = captioner.Name,
                        Value = captioner.Name
                    });


                    // Raising the area event for each new captioner gives it an area, so its row
                    // in the areas grid is not drawn empty.
                    CaptionerAreaChanged?.Invoke(this, new SetupNavigationCaptionerModelEventArgs(model: newCaptioner));
                }
            }

            // load keyboards from domain model
            var items = new System.Collections.ObjectModel.ObservableCollection<SetupNavigationKeyboardModel>(SetupNavigationKeyboardModel.FromDomainModel());
            Model.Keyboards = items;

            // restore listeners
            dgvKeyboards.CellValueChanged += DgvKeyboards_CellValueChanged;
            dgvCaptioners.CellValueChanged += DgCaptioners_CellValueChanged;

            // update label
            lbKeyboards.Text = rm.GetString("Found") + " " + Model.Keyboards.Count.ToString() + " " + rm.GetString("Keyboard") + (Model.Keyboards.Count > 1 ? rm.GetString("Pluralization") : "");
        }

        #endregion

        #region Keyboards Tab

        /// <summary>
        /// When one of the filter controls changes the filter model, filter the keyboards visible in the dgv.
        /// </summary>
        private void FilterKeyboards(object sender, System.EventArgs e)
        {
            var filteredKeyboards =
                (from x in Model.Keyboards
                where (string.IsNullOrEmpty(tbSearchKeyboards.Text) || x.Name.IndexOf(tbSearchKeyboards.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    && (cmbKeyboardStatusFilter.SelectedValue == null || (cmbKeyboardStatusFilter.SelectedValue.ToString().Equals("Unused") ? string.IsNullOrEmpty(x.KeyboardCaptionerName) :  x.KeyboardCaptionerName == cmbKeyboardStatusFilter.SelectedValue.ToString()))
                    select x).ToList();
            var items = new System.Collections.ObjectModel.ObservableCollection<SetupNavigationKeyboardModel>(filteredKeyboards);

            // Under Mono a cell made current starts an edit that takes the focus from the search box.
            dgvKeyboards.EditMode = DataGridViewEditMode.EditProgrammatically;
            // The grid is pointed at a filtered copy; Model.Keyboards itself is left unchanged. The
            // current cell is left first, as Mono keeps showing an edited cell's old text.
            dgvKeyboards.CurrentCell = null;
            // Under Mono a binding position past the filtered rows throws when the rows are read again.
            keyboardsBindingSource.Position = 0;
            keyboardsBindingSource.DataSource = items;
            dgvKeyboards.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        private void BtnClearKeyboardSearch_Click(object sender, System.EventArgs e)
        {
            tbSearchKeyboards.Text = string.Empty;
            FilterKeyboards(sender, e);
        }

        private void BtnClearKeyboardStatusFilter_Click(object sender, System.EventArgs e)
        {
            cmbKeyboardStatusFilter.SelectedIndex = 0;
            FilterKeyboards(sender, e);
        }

        private void BtnDetectKeyboards_Click(object sender, System.EventArgs e)
        {
            // load keyboards from domain model
            var items = new System.Collections.ObjectModel.ObservableCollection<SetupNavigationKeyboardModel>(SetupNavigationKeyboardModel.FromDomainModel());
            // The keyboards are reloaded from the domain model, replacing the collection as a
            // whole.
            Model.Keyboards = items;

            // refresh keyboards
            tabControl.SelectedIndex = -1;
            tabControl.SelectedIndex = 1;
        }

        /// <summary>
        /// Listen for the event in the Keyboards DataGridView indicating the user has changed either
        /// the keyboard's name or captioner assignment so the application can adjust its domain model.
        /// 
        /// A keyboard name change involves checking the resulting name is valid.
        /// A captioner change involves informing which captioner the keyboard now uses.
        /// </summary>
        private void DgvKeyboards_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the name (0) and captioner (1) columns raise events; the code, error and valid
            // columns are ignored.
            if (e.ColumnIndex < 0 || e.ColumnIndex > 1) return;
            // Cell 2 is the read-only Code column, which identifies the keyboard.
            string keyboardCode = dgvKeyboards.Rows[e.RowIndex].Cells[2].Value as string;
            SetupNavigationKeyboardModel keyboardModel = Model.Keyboards.SingleOrDefault(x => x.Code.Equals(keyboardCode));

            //We need the value in front of combobox manually
            var comboBoxValue = dgvKeyboards.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString();

            //The event gets fired when model is set so preventing that
            if (keyboardModel == null) return;

            // The edited text is used here because the combobox's committed value may not yet
            // match what the user picked.
            switch (e.ColumnIndex)
            {
                case 0: // name
                    keyboardModel.Name = comboBoxValue;
                    if (!keyboardModel.IsValid) return;
                    KeyboardNameChanged?.Invoke(this, new SetupNavigationKeyboardModelEventArgs(keyboardModel));
                    break;
                case 1: // keyboard keyboardCaptioner
                    // The event carries a new model holding only the code and captioner name; the
                    // bound keyboard model is not changed here.
                    var newKeyboardModel = new SetupNavigationKeyboardModel()
                    {
                        Code = keyboardModel.Code,
                        KeyboardCaptionerName = comboBoxValue
                    };

                    CaptionerForKeyboardChanged?.Invoke(this, new SetupNavigationKeyboardModelEventArgs(model: newKeyboardModel));
                    // The captioner grid is restyled after the assignment is reported.
                    SetFontAndColorInCaptionersDGV();
                    break;
            }
        }

        /// <summary>
        /// Commits the changes to the list (combobox) of Keyboard Captioners the
        /// user has made so that the validation can be run and checked
        /// </summary>
        private void DgvKeyboards_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            //To defend against crashing on other columns,
            //we only commit changes on the combobox column
            var column = dgvKeyboards.Columns[dgvKeyboards.CurrentCell.ColumnIndex];
            // As in the captioners grid, only the combobox column commits on every change.
            if (column is DataGridViewComboBoxColumn)
            {
                dgvKeyboards.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// When a keyboard has been identified by the user, the visible keyboard in the settings interface
        /// is the one that needs to emphasise.
        /// </summary>
        private void HighlightKeyboardEventArgs_OnHighlightKeyboardEvent(object sender, System.EventArgs e)
        {
            // disable uneccesary warning as we know event args is HighlightKeyboardEventArgs
#pragma warning disable IDE0019 // Use pattern matching
            var highlightKeyboard = sender as Desktop.EventArgs.KeyboardDeviceEventArgs;
#pragma warning restore IDE0019 // Use pattern matching

            foreach (DataGridViewRow row in dgvKeyboards.Rows)
            {
                // Cell 2 holds the keyboard code. Every row whose code matches is turned yellow
                // until the glow timer clears it.
                if (row.Cells[2].Value.ToString().Equals(highlightKeyboard.KeyboardDevice.Code))
                {
                    row.DefaultCellStyle.BackColor = Color.Yellow;
                }
            }

            _glowTimer.Start();
        }

        /// <summary>
        /// Removes the highlight from the keyboard rows once the glow countdown has run out.
        /// </summary>
        private void GlowTimer_Tick(object sender, System.EventArgs e)
        {
            // The glow clock is worked out from the identify-monitors clock, not from itself. With
            // that clock at zero and a 200 ms interval, the result is -200 ms, so the highlight
            // clears on the first tick, about 0.2 s later.
            _glowCountdownClock = _countdownClock.Subtract(TimeSpan.FromMilliseconds(_glowTimer.Interval));

            if (_glowCountdownClock.TotalMilliseconds <= 0)
            {
                _glowCountdownClock = TimeSpan.Zero;
                foreach (DataGridViewRow row in dgvKeyboards.Rows)
                {
                    // Color.Empty makes the row inherit the grid's colours again.
                    if (!row.DefaultCellStyle.BackColor.IsEmpty)
                    {
                        row.DefaultCellStyle.BackColor = Color.Empty;
                    }
                }
                _glowTimer.Stop();
            }
        }

        #endregion

        #region Monitors

        /// <summary>
        /// Listen for the timer tick event and hide the screen identification forms once the
        /// countdown period has run out.
        /// </summary>
        private void IdentifyMonitorsTimer_Tick(object sender, System.EventArgs e)
        {
            // The clock starts at zero and is never set higher, so 0 - 3000 ms is below zero on
            // the first tick. The number forms stay up for one interval, about 3 s.
            _countdownClock = _countdownClock.Subtract(TimeSpan.FromMilliseconds(_identifyMonitorsTimer.Interval));

            if (_countdownClock.TotalMilliseconds <= 0)
            {
                foreach(Form screenNumberForm in screenIdentificationForms)
                {
                    screenNumberForm.Hide();
                    // The number labels go with the forms, as each identification adds new ones.
                    screenNumberForm.Controls.Cast<Control>().ToList().ForEach(x => x.Dispose());
                }

                _countdownClock = TimeSpan.Zero;
                _identifyMonitorsTimer.Stop();
            }
        }

        /// <summary>
        /// Allow the user to verify which screens are provided to help us identify their active windows.
        /// This feature uses a countdown timer to hide the identification again. It displays 
        /// a number for a moment on each monitor allowing the user to ensure which monitors are laid out 
        /// in which positions.
        /// </summary>
        private void BtnIdentifyMonitors_Click(object sender, System.EventArgs e)
        {
            // A new identification starts only when no countdown is left.
            if (_countdownClock.TotalMilliseconds <= 0)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    Rectangle screenArea = screen.Bounds;
                    // Each number form is placed at the left edge of the working area, 300 px
                    // above its bottom.
                    Point screenLocation = new Point(screen.WorkingArea.Left, screen.WorkingArea.Bottom - 300);
                    // The form is sized at 15% of the working-area width and 25% of its height.
                    // For example, 1920 x 1040 gives 288 x 260.
                    int formWidth = Convert.ToInt32(screen.WorkingArea.Width * 0.15);
                    int formHeight = Convert.ToInt32(screen.WorkingArea.Height * 0.25);
                    Label lbNumber = new Label()
                    {
                        Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                        AutoSize = true,
                        Font = new Font("Microsoft Sans Serif", 200F, FontStyle.Bold, GraphicsUnit.Point, 0),
                        Location = new Point(12, 0),
                        Name = "lbNumber",
                        Size = new Size(formWidth, formHeight),
                        TabIndex = 0,
                        TextAlign = ContentAlignment.MiddleCenter
                    };

                    // The primary screen always uses form 0 showing "1". Every other screen uses
                    // form 1 showing "2", so with three or more screens the last one handled keeps
                    // that form.
                    if (screen.Primary)
                    {
                        lbNumber.Text = "1";
                        // SetBounds puts the form on the screen's origin first; Location then
                        // moves it to its final spot.
                        screenIdentificationForms[0].SetBounds(screenArea.X, screenArea.Y, formWidth, formHeight);
                        screenIdentificationForms[0].StartPosition = FormStartPosition.Manual;
                        screenIdentificationForms[0].FormBorderStyle = FormBorderStyle.None;
                        screenIdentificationForms[0].Location = screenLocation;
                        screenIdentificationForms[0].BackColor = Color.Black;
                        screenIdentificationForms[0].ForeColor = Color.White;
                        screenIdentificationForms[0].Controls.Add(lbNumber);
                        screenIdentificationForms[0].Show();
                    }
                    else
                    {
                        lbNumber.Text = "2";
                        screenIdentificationForms[1].SetBounds(screenArea.X, screenArea.Y, formWidth, formHeight);
                        screenIdentificationForms[1].StartPosition = FormStartPosition.Manual;
                        screenIdentificationForms[1].FormBorderStyle = FormBorderStyle.None;
                        screenIdentificationForms[1].Location = screenLocation;
                        screenIdentificationForms[1].BackColor = Color.Black;
                        screenIdentificationForms[1].ForeColor = Color.White;
                        screenIdentificationForms[1].Controls.Add(lbNumber);
                        screenIdentificationForms[1].Show();
                    }
                }

                // The forms are hidden again by IdentifyMonitorsTimer_Tick.
                _identifyMonitorsTimer.Start();
            }
        }

        /// <summary>
        /// This redetects the screens and then forces a reinitialization of the monitors interface.
        /// </summary>
        private void BtnDetectMonitors_Click(object sender, System.EventArgs e)
        {
            // Re-detect monitors
            ScreensChanged?.Invoke(this, new OutputDeviceEventArgs(new ScreenDevice(Screen.AllScreens.ToList())));

            // Reinitialize SetupNavigationScreenModels
            var items = new System.Collections.ObjectModel.ObservableCollection<SetupNavigationScreenModel>(SetupNavigationScreenModel.FromDomainModel());
            Model.Screens = items;
        }

        private void DgvMonitors_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            // The handler is detached while committing, so the dirty-state change raised by the
            // commit itself does not run this code again. It is attached once more at the end.
            dgvMonitors.CurrentCellDirtyStateChanged -= DgvMonitors_CurrentCellDirtyStateChanged;
            dgvMonitors.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dgvMonitors.CurrentCellDirtyStateChanged += DgvMonitors_CurrentCellDirtyStateChanged;
        }

        /// <summary>
        /// Reports the picked type once it is committed: at once after the dirty-state change
        /// above, or, under Mono, which raises no dirty-state change, when the cell is left.
        /// </summary>
        private void DgvMonitors_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != MonitorType.Index) return;
            SetupNavigationScreenModel screen = dgvMonitors.Rows[e.RowIndex].DataBoundItem as SetupNavigationScreenModel;
            // Mono reports the cell again each time it is left: a type the screen already has is not
            // reported again.
            ScreenDevice device = Model.ScreenDeviceCollectionDomainModel.Items.FirstOrDefault(x => x.Name == screen.Code);
            if (device != null && rm.GetString(device.ScreenType.ToString()) == screen.MonitorType) return;
            // The status entry is matched by its display string, which is the combobox value
            // member.
            var monitorStatus = Model.MonitorStatuses.SingleOrDefault(m => m.MonitorTypeString == screen.MonitorType);
            monitorStatus.ActiveDevice = screen.Code;

            ScreenStatusChanged?.Invoke(this, new SetupNavigationScreenStatusModelEventArgs(monitorStatus));
        }

        /// <summary>
        /// Updates the list of screens when a new one has been added/removed.
        /// </summary>
        private void Screens_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var items = new System.Collections.ObjectModel.ObservableCollection<SetupNavigationScreenModel>(SetupNavigationScreenModel.FromDomainModel());

            // A lone screen is always labelled with the localized Primary type.
            if (items.Count == 1)
            {
                items[0].MonitorType = rm.GetString(nameof(ScreenType.Primary));
            }

            Model.Screens = items;

            // update label
            lbMonitors.Text = rm.GetString("Found") + " " + Model.Screens.Count.ToString() + " " + rm.GetString("Monitor") + (Model.Screens.Count > 1 ? rm.GetString("Pluralization") : "");
        }

        #endregion

        #region Captioner Areas Tab

        /// <summary>
        /// The default area will be set for the captioner.
        /// </summary>
        private void DgvCaptionerAreas_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            // The handler is detached for the same reason as in the monitors grid: the commit
            // raises a dirty-state change of its own.
            dgvCaptionerAreas.CurrentCellDirtyStateChanged -= DgvCaptionerAreas_CurrentCellDirtyStateChanged;
            dgvCaptionerAreas.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Both grids are bound to captionersBindingSource, so the captioners grid is committed
            // too, keeping the shared rows the same.
            dgvCaptioners.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dgvCaptionerAreas.CurrentCellDirtyStateChanged += DgvCaptionerAreas_CurrentCellDirtyStateChanged;
        }

        /// <summary>
        /// Reports the picked area once it is committed, as for the monitors grid.
        /// </summary>
        private void DgvCaptionerAreas_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != Area.Index) return;
            // Cell 3 is the captioner Id column of the areas grid.
            var captionerId = (int)((DataGridView)sender).Rows[e.RowIndex].Cells[3].Value;

            var captionerModel = Model.Captioners.Single(c => c.Id == captionerId);
            CaptionerAreaChanged?.Invoke(this, new SetupNavigationCaptionerModelEventArgs(captionerModel));
        }
        #endregion

        /// <summary>
        /// Shows the default captioner in bold and greys out the names of offline captioners
        /// in the captioners grid.
        /// </summary>
        private void SetFontAndColorInCaptionersDGV()
        {
            foreach (DataGridViewRow row in dgvCaptioners.Rows)
            {
                // Cell 3 is the Id column of the captioners grid.
                var captionerId = (int)dgvCaptioners.Rows[row.Index].Cells[3].Value;
                var selectedCaptioner = Model.Captioners.FirstOrDefault(x => x.Id == captionerId);

                // The first row with no matching captioner stops the loop, so rows after it keep
                // their old style.
                if (selectedCaptioner == null) return;
                if (selectedCaptioner.IsDefault)
                {
                    // Default captioners get a new bold style and skip the colour step. The new
                    // style has no fore colour of its own.
                    var cellStyle = new DataGridViewCellStyle();
                    cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
                    dgvCaptioners.Rows[row.Index].DefaultCellStyle = cellStyle;
                    continue;
                }

                // Offline captioners have their name cell greyed; all others go back to black, so
                // an earlier grey is undone.
                if (selectedCaptioner.StatusType == OnlineStatusType.Offline)
                {
                    dgvCaptioners.Rows[row.Index].Cells[0].Style.ForeColor = Color.DimGray;
                }
                else
                {
                    dgvCaptioners.Rows[row.Index].Cells[0].Style.ForeColor = Color.Black;
                }
            }
        }

        #endregion
    }
}
