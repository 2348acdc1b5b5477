/*
 * Edits one category's two abbreviation lists, reminders and overrides, in two grids, each with an
 * add row, a search box and per-row move and delete buttons. Each user action changes the view's
 * binding sources and is reported through the internal events, which carry either the model
 * involved or the entry's index in the category domain collection. Bind must run after
 * construction to point the designer's binding sources at the actual CategoryModel and to create
 * the unsaved models that the add text boxes edit. Typing a search rebinds a grid to a filtered
 * list rebuilt from the domain collection, so the move handlers clear the search first and find
 * entries by their domain model. The reminders combo either restores the category's own reminders
 * or shows those that also appear in a named list's active preset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BeltaFen.Desktop.Native;
using BeltaFen.Desktop.Views.Category.Main.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.Category.Main
{
    internal partial class CategoryView : ViewBase
    {
        /// <summary>
        /// Raised by the back button and again after a confirmed category delete; it carries no
        /// data.
        /// </summary>
        internal event EventHandler<ControllerActionEventArgs> GoBackActivated;
        /// <summary>
        /// Raised before the grid receives the new reminder; the args hold the same instance that
        /// is then added.
        /// </summary>
        internal event EventHandler<ReminderModelEventArgs> AddReminderActivated;
        internal event EventHandler<OverrideModelEventArgs> AddOverrideActivated;
        /// <summary>
        /// Raised for the "&lt;-" button with a new ReminderModel that holds only the override's
        /// abbreviation.
        /// </summary>
        internal event EventHandler<ReminderModelEventArgs> MoveReminderActivated;
        /// <summary>
        /// Raised for the "-&gt;" button, but only when no override already has that abbreviation.
        /// </summary>
        internal event EventHandler<OverrideModelEventArgs> MoveOverrideActivated;
        /// <summary>
        /// Raised only while the override grid has a current row.
        /// </summary>
        internal event EventHandler<OverrideModelEventArgs> OverrideAbbreviationChanged;
        /// <summary>
        /// The number is an index into the category domain model's Reminders items, not a grid row,
        /// so it stays correct while a search filter hides rows.
        /// </summary>
        internal event EventHandler<ObjectNumberEventArgs> RemoveReminderActivated;
        internal event EventHandler<ObjectNumberEventArgs> RemoveOverrideActivated;
        /// <summary>
        /// Null if the base view holds a model of another type, because of the as-cast.
        /// </summary>
        internal CategoryModel Model => base.Model as CategoryModel;
        /// <summary>
        /// Reads localized strings from the same resources the designer applies to this view.
        /// </summary>
        private readonly ComponentResourceManager rm = new ComponentResourceManager(typeof(CategoryView));

        public CategoryView(ModelBase model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
            // Mono binds the controls only when their binding context changes, which adding the
            // view to the window no longer does: the view gets its own context here, before any
            // handle is created.
            BindingContext = new BindingContext();

            // Make search textboxes show prompt text
            User32.SendMessage(this.tbRemindersSearch.Handle, 0x1501, 0, rm.GetString("SearchTheListText"));
            User32.SendMessage(this.tbOverridersSearch.Handle, 0x1501, 0, rm.GetString("SearchTheListText"));

            // CurrentItemChanged fires when the position moves and also when a property of the
            // current item changes, so edits in the FullText column, the only editable override
            // column, raise OverrideAbbreviationChanged too.
            overrideAbbreviationsBindingSource.CurrentItemChanged += OverrideAbbreviationsBindingSource_CurrentChanged;
        }

        /// <summary>
        /// Call after construction, once Model is set; every binding source below depends on it.
        /// </summary>
        internal override void Bind()
        {
            base.Bind();

            // Replaces the type set in the designer with the model object, so the child sources
            // can resolve Lists, Reminders and Overrides on it.
            mainBindingSource.DataSource = Model; // Object
            // Mono's BindingSource drops a DataMember given before its parent's DataSource.
            listsBindingSource.DataMember = "Lists";
            reminderAbbreviationsBindingSource.DataMember = "Reminders";
            overrideAbbreviationsBindingSource.DataMember = "Overrides";
            // Mono maps the grid columns to the list once, so the grids are bound again to the
            // lists now in place.
            dgvRemindersAbbreviations.DataSource = null;
            dgvRemindersAbbreviations.DataSource = reminderAbbreviationsBindingSource;
            dgvOverridesAbbreviations.DataSource = null;
            dgvOverridesAbbreviations.DataSource = overrideAbbreviationsBindingSource;
            // Each add text box edits one unsaved model built over the domain collection it will
            // join; the reminder box binds Abbreviation only, the override boxes bind Abbreviation
            // and FullText.
            newOverrideAbbreviationsBindingSource.DataSource = new OverrideModel(Model.CategoryDomainModel.Overrides);
            newReminderAbbreviationsBindingSource.DataSource = new ReminderModel(Model.CategoryDomainModel.Reminders);
        }

        private void OverrideAbbreviationsBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            // Position is -1 when the list is empty, for example after a search with no match; no
            // event is raised then.
            if (overrideAbbreviationsBindingSource.CurrencyManager.Position < 0) return;

            var model = overrideAbbreviationsBindingSource.CurrencyManager.Current as OverrideModel;
            OverrideAbbreviationChanged?.Invoke(this, new OverrideModelEventArgs(model));
        }

        private void BtnRemindersAdd_Click(object sender, System.EventArgs e)
        {
            // Perform validation
            var newObject = newReminderAbbreviationsBindingSource.DataSource as ReminderModel;
            // An invalid entry leaves the typed text in place for correction and raises nothing.
            if (newObject != null && !newObject.IsValid)
            {
                return;
            }

            // Listeners are told first, then the same instance goes into the grid's list, so both
            // refer to one object.
            AddReminderActivated?.Invoke(this, new ReminderModelEventArgs(newObject));
            reminderAbbreviationsBindingSource.Add(newObject);
            // A fresh model is bound so the next entry is typed into a new object, not into the
            // one now in the list.
            newReminderAbbreviationsBindingSource.DataSource = new ReminderModel(Model.CategoryDomainModel.Reminders);
            // Focus returns to the abbreviation box so several entries can be typed in a row.
            tbRemindersAbbreviationAdd.Focus();
        }
        private void BtnOverridesAdd_Click(object sender, System.EventArgs e)
        {
            var newOverride = newOverrideAbbreviationsBindingSource.DataSource as OverrideModel;

            // Perform validation
            if (!newOverride.IsValid)
            {
                return;
            }

            AddOverrideActivated?.Invoke(this, new OverrideModelEventArgs(newOverride));
            overrideAbbreviationsBindingSource.Add(newOverride);
            newOverrideAbbreviationsBindingSource.DataSource = new OverrideModel(Model.CategoryDomainModel.Overrides);
            tbOverridesAbbreviationAdd.Focus();
        }

        // Remove row from overriders
        // Or move overrider to reminders (if <-)
        private void DgvOverridesAbbreviations_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report RowIndex -1.
            if (e.RowIndex < 0) return;

            var source = (DataGridView)sender;
            DataGridViewCell cell = source.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // The clicked entry, taken before a search is cleared: the rows then change.
            var entry = (OverrideModel)overrideAbbreviationsBindingSource[e.RowIndex];

            // If is Button
            if (cell.OwningColumn.CellType == typeof(DataGridViewButtonCell))
            {
                // If <-
                if (cell.FormattedValue != null && cell.FormattedValue.ToString() == "<-")
                {
                   // Clearing the search raises TextChanged, which rebinds the grid to the full
                   // override list, so the entry clicked is read and removed, not its row number.
                   BtnClearOverrideSearch_Click(sender, e); // Clear search box first else cause non-local interaction.
                   // Only the abbreviation is carried over; the override's full text is not
                   // copied.
                   var model = new ReminderModel(Model.CategoryDomainModel.Reminders);
                   model.Abbreviation = entry.Abbreviation;

                    MoveReminderActivated?.Invoke(this, new ReminderModelEventArgs(model));
                    // With the search cleared this source lists every reminder again, and Add
                    // appends the new model at its end.
                    reminderAbbreviationsBindingSource.Add(model);

                    newReminderAbbreviationsBindingSource.DataSource = new ReminderModel(Model.CategoryDomainModel.Reminders);
                    // Shows the reminders tab and selects its last row, the one just appended;
                    // with 4 reminders before the move, rowCount is 5 and row 4 is selected.
                    categoryAbbreviationTabControl.SelectedTab = tabPage1;
                    int rowCount = dgvRemindersAbbreviations.Rows.Count;
                    dgvRemindersAbbreviations.ClearSelection();
                    dgvRemindersAbbreviations.Rows[rowCount - 1].Selected = true;
                }

                // Reached for both button columns: after a move the override is removed exactly as
                // for "X". The index is found by the domain object, independent of grid filtering.
                RemoveOverrideActivated?.Invoke(this, new ObjectNumberEventArgs(Model.CategoryDomainModel.Overrides.Items.IndexOf(entry.DomainModel)));
                // Matched by DomainModel because clearing the search rebuilt the list with new
                // wrapper objects, so entry itself may no longer be in it.
                overrideAbbreviationsBindingSource.Remove(overrideAbbreviationsBindingSource.Cast<OverrideModel>().First(x => x.DomainModel == entry.DomainModel));
                newOverrideAbbreviationsBindingSource.DataSource = new OverrideModel(Model.CategoryDomainModel.Overrides);
            }
        }

        // Remove row from reminders
        // Or move reminder to overrides (if ->)
        private void DgvRemindersAbbreviations_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report RowIndex -1.
            if (e.RowIndex < 0) return;

            var source = (DataGridView)sender;
            DataGridViewCell cell = source.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // The clicked entry, taken before a search is cleared: the rows then change.
            var entry = (ReminderModel)reminderAbbreviationsBindingSource[e.RowIndex];

            // If is Button
            if (cell.OwningColumn.CellType == typeof(DataGridViewButtonCell))
            {
                // The button text decides the action: "->" moves the entry, the other button
                // column ("X") only removes it.
                if (cell.FormattedValue != null && cell.FormattedValue.ToString() == "->")
                {
                    // Clearing the search raises TextChanged, which rebinds the grid to the full
                    // reminder list, so the entry clicked is read and removed, not its row number.
                    BtnClearReminderSearch_Click(sender, e); // Clear search box first else cause non-local interaction.
                    var newModel = new OverrideModel(Model.CategoryDomainModel.Overrides);
                    newModel.Abbreviation = entry.Abbreviation;
                    newModel.FullText = entry.FullText; // May be null

                    // String equality here is exact and case-sensitive: "abc" and "ABC" do not
                    // conflict.
                    if (Model.Overrides.Any(x => x.Abbreviation == newModel.Abbreviation))
                    {
                        // Abbreviations in Overrides cannot have a dupicate Abbreviation when Abbreviation is shared between Reminders and Overrides.
                        // If there is a conflicting Abbreviation, move is cancelled and remove the Abbreviation in Reminders.
                        RemoveReminderActivated?.Invoke(this, new ObjectNumberEventArgs(Model.CategoryDomainModel.Reminders.Items.IndexOf(entry.DomainModel)));
                        reminderAbbreviationsBindingSource.Remove(reminderAbbreviationsBindingSource.Cast<ReminderModel>().First(x => x.DomainModel == entry.DomainModel));
                        newReminderAbbreviationsBindingSource.DataSource = new ReminderModel(Model.CategoryDomainModel.Reminders);
                        // Returns before the move events, so nothing is raised or added on the
                        // overrides side.
                        return;
                    }
                    MoveOverrideActivated?.Invoke(this, new OverrideModelEventArgs(newModel));
                    overrideAbbreviationsBindingSource.Add(newModel);
                    
                    newOverrideAbbreviationsBindingSource.DataSource = new OverrideModel(Model.CategoryDomainModel.Overrides);
                    categoryAbbreviationTabControl.SelectedTab = tabPage2;
                    // Same selection step as the "<-" move: the appended override is the last row.
                    int rowCount = dgvOverridesAbbreviations.Rows.Count;
                    dgvOverridesAbbreviations.ClearSelection();
                    dgvOverridesAbbreviations.Rows[rowCount - 1].Selected = true;
                }

                // Reached after a successful move as well as for the delete button.
                RemoveReminderActivated?.Invoke(this, new ObjectNumberEventArgs(Model.CategoryDomainModel.Reminders.Items.IndexOf(entry.DomainModel)));
                reminderAbbreviationsBindingSource.Remove(reminderAbbreviationsBindingSource.Cast<ReminderModel>().First(x => x.DomainModel == entry.DomainModel));
                newReminderAbbreviationsBindingSource.DataSource = new ReminderModel(Model.CategoryDomainModel.Reminders);
            }
        }

        /// <summary>
        /// Index 0 stands for the category's own reminders; any other entry names a list in the
        /// application model.
        /// </summary>
        private void CmbRemindersList_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            BtnClearReminderSearch_Click(sender, e); // Clear search box first else cause non-local interaction.

            if (cmbRemindersList.SelectedIndex == 0)
            {
                // Revert to self-entry
                reminderAbbreviationsBindingSource.Clear();
                reminderAbbreviationsBindingSource.DataSource = ReminderModel.FromDomainModel(Model.CategoryDomainModel.Reminders);
            }
            else
            {
                if (!string.IsNullOrEmpty(cmbRemindersList.Text))
                {
                    // Found by exact name; the combo's DisplayMember and ValueMember are both
                    // Name.
                    var list = ApplicationContext.Instance.Model.Lists.Items.FirstOrDefault(x => x.Name == cmbRemindersList.Text);
                    if (list != null)
                    {
                        reminderAbbreviationsBindingSource.Clear();

                        // Only the first sub-list whose active preset shares at least one
                        // abbreviation with the category fills the grid, since the method returns
                        // after it; if none does, the grid stays cleared.
                        foreach (var subListItem in list.SubLists.Items)
                        {
                            // Get only active preset, in the future may allow adding from multiple presets in the List?
                            var preset = subListItem.Presets.Items.FirstOrDefault(x => x.Name == subListItem.ActivePresetName);

                            var domainBindedReminders = Model.CategoryDomainModel.Reminders.Items.Select(x => x.Abbreviation).ToList();
                            var domainBindedOverrides = Model.CategoryDomainModel.Overrides.Items;

                            if (preset != null)
                            {
                                // Filter abbreviations in preset which are already bound to the domain object
                                var abbreviations = preset.Abbreviations.Items.Where(x => domainBindedReminders.Contains(x.Abbreviation)).ToList();
                                if (abbreviations.Any())
                                {
                                    foreach (var abbreviation in abbreviations)
                                    {
                                        // Check Overrides for Abbreviation / FullText pair
                                        bool hasOverride = domainBindedOverrides.Any(x => x.Abbreviation == abbreviation.Abbreviation);
                                        var reminder = new ReminderModel(Model.CategoryDomainModel.Reminders);
                                        // Links the row to the category's existing reminder with
                                        // that abbreviation, so the delete and move handlers can
                                        // find it in the domain collection.
                                        reminder.DomainModel = reminder.CollectionDomainModel.Items.FirstOrDefault(x => x.Abbreviation == abbreviation.Abbreviation);
                                        reminder.Abbreviation = abbreviation.Abbreviation;
                                        // An override with the same abbreviation wins over the
                                        // preset text: preset "br" to "brown" with override "br"
                                        // to "bright" shows "bright".
                                        reminder.FullText = hasOverride ? domainBindedOverrides.Where(x => x.Abbreviation == abbreviation.Abbreviation).Select(x => x.FullText).FirstOrDefault() : abbreviation.FullText;
                                        reminderAbbreviationsBindingSource.Add(reminder);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void BtnBack_Click(object sender, System.EventArgs e)
        {
            GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
        }

        private void BtnDelete_Click(object sender, System.EventArgs e)
        {
            // Register is paired with Unregister at the end, whichever button is pressed.
            MessageBoxManager.Register();

            // The prompt is the localized message, a space, the category name from the header
            // label, and a question mark.
            var result = MessageBox.Show(rm.GetString("DeleteCategoryConfirmationMessage") + " " + lbCategoryName.Text + "?", 
                rm.GetString("DeleteCategoryConfirmationTitle"), MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // Removes the category by name from the application model, then leaves through the
                // same event the back button uses.
                ApplicationContext.Instance.Model.Categories.Remove(Model.Name);
                GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
            }

            MessageBoxManager.Unregister();
        }


        private void TbRemindersSearch_TextChanged(object sender, System.EventArgs e)
        {
            // Rebuilt from the domain collection on each keystroke; Contains is case-sensitive, so
            // "ab" matches "tab" but not "AB", and empty text matches every abbreviation.
            var domainModel = ReminderModel.FromDomainModel(Model.CategoryDomainModel.Reminders);
            List<ReminderModel> searchedModel = domainModel.Where(x => x.Abbreviation.Contains(tbRemindersSearch.Text)).ToList();
            // Replacing DataSource swaps the whole list, which is why the cell click handlers
            // match entries by domain model instead of row.
            reminderAbbreviationsBindingSource.DataSource = searchedModel;

        }

        private void TbOverridersSearch_TextChanged(object sender, System.EventArgs e)
        {
            var domainModel = OverrideModel.FromDomainModel(Model.CategoryDomainModel.Overrides);
            // Same filtering as reminders: case-sensitive substring match on Abbreviation, with
            // empty text showing all overrides.
            List<OverrideModel> searchedModel = domainModel.Where(x => x.Abbreviation.Contains(tbOverridersSearch.Text)).ToList();
            overrideAbbreviationsBindingSource.DataSource = searchedModel;
        }

        /// <summary>
        /// Clearing the text raises TextChanged, which restores the unfiltered list; the other
        /// handlers call this for that side effect.
        /// </summary>
        private void BtnClearReminderSearch_Click(object sender, System.EventArgs e)
        {
            // Clear text
            tbRemindersSearch.Clear();
        }

        private void BtnClearOverrideSearch_Click(object sender, System.EventArgs e)
        {
            // Clear text
            tbOverridersSearch.Clear();
        }

        private void BtnCategoryActions_Click(object sender, System.EventArgs e)
        {
            var btn = (Button)sender;
            // (Width, 0) is the button's top-right corner in its own coordinates, converted to
            // screen coordinates so the menu opens beside the button.
            Point menuLocation = new Point(btn.Width, 0);
            menuLocation = btn.PointToScreen(menuLocation);
            cmsCategory.Show(menuLocation);
        }

        private void TsmiExport_Click(object sender, System.EventArgs e)
        {
            if (categorySaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Saves the category's domain model, not the view model, to the chosen path; a
                // cancelled dialog saves nothing.
                BeltaFen.Desktop.Models.Serializer.Save(categorySaveFileDialog.FileName, Model.CategoryDomainModel);
            }
        }

        /// <summary>
        /// Wired to Load by the designer and does nothing.
        /// </summary>
        private void CategoryView_Load(object sender, System.EventArgs e)
        {

        }
    }
}
