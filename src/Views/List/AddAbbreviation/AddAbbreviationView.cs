/*
 * The view lets the user pick a list in a combo box, type an abbreviation and its full text, and
 * add them through one of three buttons or their keyboard shortcuts. The constructor builds the
 * controls, captions the buttons from the key bindings and subscribes to the shared keyboard
 * processor, and Dispose unsubscribes. Bind must be called afterwards to attach the model instance
 * to the binding sources. Both buttons and shortcuts first require a selected list, then raise
 * AddAbbreviation with the matching button's TabIndex and put focus back in the abbreviation box.
 */
namespace BeltaFen.Desktop.Views.List.AddAbbreviation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    // System.Windows.Forms has an ApplicationContext too: this one is the program's.
    using ApplicationContext = BeltaFen.Desktop.ApplicationContext;

    using BeltaFen.Desktop.Enums;
    using BeltaFen.Desktop.EventArgs;
    using BeltaFen.Desktop.Views.EventArgs;

    internal class AddAbbreviationView : ViewBase
    {
        /// <summary>
        /// Reads this view's localized strings for the warning box and for the button captions
        /// built in SetupLayout.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(AddAbbreviationView));

        private Label lbAddAbbreviation;
        private Panel fieldsPanel;
        private Panel actionsPanel;
        private ComboBox cmbListItems;
        private TextBox tbAbbreviation;
        private Label lbAbbreviation;
        private TextBox tbFullText;
        private Label lbFullText;
        private Button btnAddToShortForms;
        private Button btnAddToEvents;
        private Button btnAddToAutoCorrections;
        /// <summary>
        /// Feeds the combo box from the model's ListItems, chained off mainBindingSource, so it
        /// shows nothing until Bind gives mainBindingSource a model instance.
        /// </summary>
        private BindingSource listItemsBindingSource;
        private BindingSource abbreviationBindingSource;
        private BindingSource fullTextBindingSource;
        /// <summary>
        /// Holds the model; both text boxes bind to it directly, while the list binding source is
        /// chained off it.
        /// </summary>
        private BindingSource mainBindingSource;

        private IContainer components = null;

        /// <summary>
        /// The number carried is the TabIndex of the button for the chosen target, so a handler
        /// tells short forms, auto-corrections and events apart by the buttons' tab order from the
        /// resources.
        /// </summary>
        internal event EventHandler<ObjectNumberEventArgs> AddAbbreviation;

        /// <summary>
        /// Null when the base holds a model of another type, because of the "as" cast.
        /// </summary>
        internal AddAbbreviationMainModel Model => base.Model as AddAbbreviationMainModel;

        /// <summary>
        /// InitializeComponent has to run before SetupLayout, which writes captions into the
        /// buttons it creates. The handler stays attached to the shared keyboard processor until
        /// Dispose.
        /// </summary>
        public AddAbbreviationView(AddAbbreviationMainModel model, ViewAreaTypes areaType)
                : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            this.InitializeComponent();

            this.SetupLayout();

            ApplicationContext.Instance.MainController.KeyboardProcessor.CommandDetected +=
                                this.KeyboardProcessor_CommandDetected;
        }

        /// <summary>
        /// At design time mainBindingSource holds only the model type; here it gets the instance,
        /// so the combo box and text boxes show real data only after this call.
        /// </summary>
        internal override void Bind()
        {
            base.Bind();

            this.mainBindingSource.DataSource = this.Model;
            // Mono drops a DataMember set before its DataSource during init; set it again now that
            // the model is in place.
            this.listItemsBindingSource.DataMember = "ListItems";
            // Under Mono the refilled box selects no item; on Windows it starts at the first.
            if (this.cmbListItems.Items.Count > 0)
                this.cmbListItems.SelectedIndex = 0;

            // Under Mono a bound box does not follow its model's changes; the boxes read them again.
            this.Model.PropertyChanged += (sender, e) => { this.tbAbbreviation.DataBindings[0].ReadValue(); this.tbFullText.DataBindings[0].ReadValue(); };

            // Seeded here because SelectionChangeCommitted fires only on user selection, not on
            // the SelectedIndex set above, and the validator's duplicate check reads
            // ActiveListItem.
            this.Model.ActiveListItem = this.cmbListItems.Text;
        }

        /// <summary>
        /// Runs for every command the keyboard processor detects while this view exists; the
        /// shortcut is looked up among the Admin mode key bindings.
        /// </summary>
        private void KeyboardProcessor_CommandDetected(object sender, CommandEventArgs e)
        {
            var keyBinding = ApplicationContext.Instance.Model.GetKeyBindingByCommandAndKeyBindingModeType(
                                e.KeyboardShortcut,
                                KeyBindingModeType.Admin);

            // Only the three add commands need a list; any other key is not this view's.
            if (keyBinding == null || keyBinding.Name != KeyBindingType.AddToShortforms && keyBinding.Name != KeyBindingType.AddToAutoCorrections && keyBinding.Name != KeyBindingType.AddToEvents)
                return;

            // Finds the combo box again through the control tree, at any depth below the view's
            // direct children. SingleOrDefault throws if two combo boxes carry that name.
            var cmbListItems = this.Controls.Cast<Control>().SelectMany(ctrl => GetAll(ctrl, typeof(ComboBox)))
                                .Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().SingleOrDefault(cmb => cmb.Name.Equals("cmbListItems"));

            // If no combo box is found the list check is skipped and the add still goes ahead.
            if (cmbListItems != null)
            {
                var selectedList = cmbListItems.SelectedItem as AddAbbreviationListModel;

                if (selectedList == null)
                {
                    MessageBoxManager.Register();
                    MessageBox.Show(this.rm.GetString("MustHaveListSelected"), this.rm.GetString("Warning"), MessageBoxButtons.OK);
                    MessageBoxManager.Unregister();

                    return;
                }
            }

            // The three blocks test distinct names, so at most one fires; each raises the same
            // event a click on the matching button would.
            if (keyBinding != null)
            {
                if (keyBinding.Name.Equals(KeyBindingType.AddToShortforms))
                {
                    this.AddAbbreviation?.Invoke(this, new ObjectNumberEventArgs(this.btnAddToShortForms.TabIndex));

                    this.tbAbbreviation.Focus();
                }
            }

            if (keyBinding != null)
            {
                if (keyBinding.Name.Equals(KeyBindingType.AddToAutoCorrections))
                {
                    this.AddAbbreviation?.Invoke(this, new ObjectNumberEventArgs(this.btnAddToAutoCorrections.TabIndex));

                    this.tbAbbreviation.Focus();
                }
            }

            if (keyBinding != null)
            {
                if (keyBinding.Name.Equals(KeyBindingType.AddToEvents))
                {
                    this.AddAbbreviation?.Invoke(this, new ObjectNumberEventArgs(this.btnAddToEvents.TabIndex));

                    this.tbAbbreviation.Focus();
                }
            }
        }

        /// <summary>
        /// Keeps ActiveListItem on the list the user last chose, so the validator checks duplicates
        /// against that list.
        /// </summary>
        private void CmbListItems_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            this.Model.ActiveListItem = this.cmbListItems.Text;
        }

        /// <summary>
        /// Shared by all three buttons: the sender is the clicked button, and its TabIndex tells
        /// the handler which target was chosen.
        /// </summary>
        private void btnAddAbbreviation_Click(object sender, System.EventArgs e)
        {
            var selectedList = this.cmbListItems.SelectedItem as AddAbbreviationListModel;

            if (selectedList == null)
            {
                MessageBoxManager.Register();

                MessageBox.Show(this.rm.GetString("MustHaveListSelected"), this.rm.GetString("Warning"), MessageBoxButtons.OK);

                MessageBoxManager.Unregister();

                return;
            }

            var button = sender as Button;

            this.AddAbbreviation?.Invoke(this, new ObjectNumberEventArgs(button.TabIndex));

            this.tbAbbreviation.Focus();
        }

        /// <summary>
        /// Returns every descendant of control, not control itself, whose runtime type is exactly
        /// type, so subclasses are left out. Deeper levels come first, then the direct children.
        /// For a panel holding a TextBox and a ComboBox, asking for ComboBox yields only that combo
        /// box.
        /// </summary>
        private IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();

            return controls.SelectMany(ctrl => GetAll(ctrl, type))
                                    .Concat(controls)
                                    .Where(c => c.GetType() == type);
        }

        /// <summary>
        /// For each of the three bindings the caption becomes "(shortcut) text" when modifiers or a
        /// key code are set, or the click-only text otherwise. A missing binding leaves the caption
        /// from the resources. Modifiers join with " + ", and a key other than None follows them
        /// after another " + ". For example, modifiers printing as Control and Shift with key S
        /// give "(Control + Shift + S) " followed by the caption, and key S alone gives "(S) ".
        /// </summary>
        private void SetupLayout()
        {
            var addToShortFormKeyBinding = ApplicationContext.Instance.Model.GetKeyBindingByType(KeyBindingType.AddToShortforms);

            if (addToShortFormKeyBinding != null)
            {
                var mods = addToShortFormKeyBinding.KeyboardShortcut.RawModifierKeys?.Any() != true
                                ? string.Empty
                                : string.Join(" + ", addToShortFormKeyBinding.KeyboardShortcut.RawModifierKeys);

                if (string.IsNullOrEmpty(mods) == false || addToShortFormKeyBinding.KeyboardShortcut.KeyCode.HasValue)
                {
                    this.btnAddToShortForms.Text =
                                    $"({mods}" +
                                    $"{(addToShortFormKeyBinding.KeyboardShortcut.KeyCode == null ? string.Empty : addToShortFormKeyBinding.KeyboardShortcut.KeyCode == Keys.None ? string.Empty : (!string.IsNullOrEmpty(mods) ? " + " : string.Empty) + addToShortFormKeyBinding.KeyboardShortcut.KeyCode.ToString())}) " +
                                    $"{this.rm.GetString("AddToShortFormsText")}";
                }
                else
                {
                    this.btnAddToShortForms.Text = this.rm.GetString("AddToShortFormsClickText");
                }
            }

            var addToAutoCorrectionKeyBinding = ApplicationContext.Instance.Model.GetKeyBindingByType(KeyBindingType.AddToAutoCorrections);

            if (addToAutoCorrectionKeyBinding != null)
            {
                var mods = addToAutoCorrectionKeyBinding.KeyboardShortcut.RawModifierKeys?.Any() != true
                                ? string.Empty
                                : string.Join(" + ", addToAutoCorrectionKeyBinding.KeyboardShortcut.RawModifierKeys);

                if (string.IsNullOrEmpty(mods) == false || addToAutoCorrectionKeyBinding.KeyboardShortcut.KeyCode.HasValue)
                {
                    this.btnAddToAutoCorrections.Text =
                                $"({mods}" +
                                $"{(addToAutoCorrectionKeyBinding.KeyboardShortcut.KeyCode == null ? string.Empty : addToAutoCorrectionKeyBinding.KeyboardShortcut.KeyCode == Keys.None ? string.Empty : (!string.IsNullOrEmpty(mods) ? " + " : string.Empty) + addToAutoCorrectionKeyBinding.KeyboardShortcut.KeyCode.ToString())}) " +
                                $"{this.rm.GetString("AddToAutoCorrectionText")}";
                }
                else
                {
                    this.btnAddToAutoCorrections.Text = this.rm.GetString("AddToAutoCorrectionClickText");
                }
            }

            var addToEventsKeyBinding = ApplicationContext.Instance.Model.GetKeyBindingByType(KeyBindingType.AddToEvents);

            if (addToEventsKeyBinding != null)
            {
                var mods = addToEventsKeyBinding.KeyboardShortcut.RawModifierKeys?.Any() != true
                                ? string.Empty
                                : string.Join(" + ", addToEventsKeyBinding.KeyboardShortcut.RawModifierKeys);

                if (string.IsNullOrEmpty(mods) == false || addToEventsKeyBinding.KeyboardShortcut.KeyCode.HasValue)
                {
                    this.btnAddToEvents.Text =
                                $"({mods}" +
                                $"{(addToEventsKeyBinding.KeyboardShortcut.KeyCode == null ? string.Empty : addToEventsKeyBinding.KeyboardShortcut.KeyCode == Keys.None ? string.Empty : (!string.IsNullOrEmpty(mods) ? " + " : string.Empty) + addToEventsKeyBinding.KeyboardShortcut.KeyCode.ToString())}) " +
                                $"{this.rm.GetString("AddToEventsText2")}";
                }
                else
                {
                    this.btnAddToEvents.Text = this.rm.GetString("AddToEventsText");
                }
            }
        }

        /// <summary>
        /// Validates on each keystroke. The text itself already reaches the model through the
        /// OnPropertyChanged binding set in InitializeComponent.
        /// </summary>
        private void TbAbbreviation_TextChanged(object sender, System.EventArgs e)
        {
            this.Validate();
        }

        private void TbFullText_TextChanged(object sender, System.EventArgs e)
        {
            this.Validate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // Detached with the view, so a closed view no longer answers shortcuts.
            if (disposing)
            {
                ApplicationContext.Instance.MainController.KeyboardProcessor.CommandDetected -=
                                this.KeyboardProcessor_CommandDetected;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit bracket the setup so the chained binding sources settle only after
        /// all their properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(AddAbbreviationView));
            this.lbAddAbbreviation = new Label();
            this.fieldsPanel = new Panel();
            this.tbFullText = new TextBox();
            this.mainBindingSource = new BindingSource(this.components);
            this.lbFullText = new Label();
            this.tbAbbreviation = new TextBox();
            this.lbAbbreviation = new Label();
            this.cmbListItems = new ComboBox();
            this.listItemsBindingSource = new BindingSource(this.components);
            this.fullTextBindingSource = new BindingSource(this.components);
            this.abbreviationBindingSource = new BindingSource(this.components);
            this.actionsPanel = new Panel();
            this.btnAddToEvents = new Button();
            this.btnAddToAutoCorrections = new Button();
            this.btnAddToShortForms = new Button();
            var label2 = new Label();
            this.fieldsPanel.SuspendLayout();
            ((ISupportInitialize)this.mainBindingSource).BeginInit();
            ((ISupportInitialize)this.listItemsBindingSource).BeginInit();
            ((ISupportInitialize)this.fullTextBindingSource).BeginInit();
            ((ISupportInitialize)this.abbreviationBindingSource).BeginInit();
            this.actionsPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(label2, "addToListLabel");
            label2.Name = "addToListLabel";
            resources.ApplyResources(this.lbAddAbbreviation, "lbAddAbbreviation");
            this.lbAddAbbreviation.Name = "lbAddAbbreviation";
            resources.ApplyResources(this.fieldsPanel, "fieldsPanel");
            this.fieldsPanel.Controls.Add(this.tbFullText);
            this.fieldsPanel.Controls.Add(this.lbFullText);
            this.fieldsPanel.Controls.Add(this.tbAbbreviation);
            this.fieldsPanel.Controls.Add(this.lbAbbreviation);
            this.fieldsPanel.Controls.Add(this.cmbListItems);
            this.fieldsPanel.Controls.Add(label2);
            this.fieldsPanel.Name = "fieldsPanel";
            // Mono does not implement ContainerControl.Validate, which TextChanged calls to write the text: the binding writes on each change.
            this.tbFullText.DataBindings.Add(new Binding("Text", this.mainBindingSource, "FullText", true, DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.tbFullText, "tbFullText");
            this.tbFullText.Name = "tbFullText";
            this.tbFullText.TextChanged += this.TbFullText_TextChanged;
            this.mainBindingSource.DataSource = typeof(AddAbbreviationMainModel);
            resources.ApplyResources(this.lbFullText, "lbFullText");
            this.lbFullText.Name = "lbFullText";
            // Mono does not implement ContainerControl.Validate, which TextChanged calls to write the text: the binding writes on each change.
            this.tbAbbreviation.DataBindings.Add(new Binding("Text", this.mainBindingSource, "Abbreviation", true, DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.tbAbbreviation, "tbAbbreviation");
            this.tbAbbreviation.Name = "tbAbbreviation";
            this.tbAbbreviation.TextChanged += this.TbAbbreviation_TextChanged;
            resources.ApplyResources(this.lbAbbreviation, "lbAbbreviation");
            this.lbAbbreviation.Name = "lbAbbreviation";
            this.cmbListItems.DataSource = this.listItemsBindingSource;
            this.cmbListItems.DisplayMember = "Name";
            resources.ApplyResources(this.cmbListItems, "cmbListItems");
            this.cmbListItems.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbListItems.FormattingEnabled = true;
            this.cmbListItems.Name = "cmbListItems";
            this.cmbListItems.ValueMember = "Name";
            this.cmbListItems.SelectionChangeCommitted += this.CmbListItems_SelectionChangeCommitted;
            this.listItemsBindingSource.DataMember = "ListItems";
            this.listItemsBindingSource.DataSource = this.mainBindingSource;
            this.fullTextBindingSource.DataSource = this.mainBindingSource;
            this.abbreviationBindingSource.DataSource = this.mainBindingSource;
            resources.ApplyResources(this.actionsPanel, "actionsPanel");
            this.actionsPanel.Controls.Add(this.btnAddToEvents);
            this.actionsPanel.Controls.Add(this.btnAddToAutoCorrections);
            this.actionsPanel.Controls.Add(this.btnAddToShortForms);
            this.actionsPanel.Name = "actionsPanel";
            resources.ApplyResources(this.btnAddToEvents, "btnAddToEvents");
            this.btnAddToEvents.Name = "btnAddToEvents";
            this.btnAddToEvents.UseVisualStyleBackColor = true;
            this.btnAddToEvents.Click += this.btnAddAbbreviation_Click;
            resources.ApplyResources(this.btnAddToAutoCorrections, "btnAddToAutoCorrections");
            this.btnAddToAutoCorrections.Name = "btnAddToAutoCorrections";
            this.btnAddToAutoCorrections.UseVisualStyleBackColor = true;
            this.btnAddToAutoCorrections.Click += this.btnAddAbbreviation_Click;
            resources.ApplyResources(this.btnAddToShortForms, "btnAddToShortForms");
            this.btnAddToShortForms.Name = "btnAddToShortForms";
            this.btnAddToShortForms.UseVisualStyleBackColor = true;
            this.btnAddToShortForms.Click += this.btnAddAbbreviation_Click;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionsPanel);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.lbAddAbbreviation);
            this.Name = "AddAbbreviationView";
            this.fieldsPanel.ResumeLayout(false);
            this.fieldsPanel.PerformLayout();
            ((ISupportInitialize)this.mainBindingSource).EndInit();
            ((ISupportInitialize)this.listItemsBindingSource).EndInit();
            ((ISupportInitialize)this.fullTextBindingSource).EndInit();
            ((ISupportInitialize)this.abbreviationBindingSource).EndInit();
            this.actionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
