/*
 * Renders one docked button per item of a bound list and raises ItemActivated when a button is
 * clicked. DataSource, DataMember and binding-context changes all lead to SetupControls.
 * SetupControls subscribes to the list's CurrencyManager and then rebuilds every button from
 * scratch, so any list or position change also causes a full rebuild. DataMember names the item
 * property used as button text, and each button's Tag holds the item's Id property value, or a
 * script item's Id.
 */
using BeltaFen.Desktop.Views;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Script.Navigation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

#nullable disable
namespace BeltaFen.Desktop.Views
{
    public partial class ButtonList : Panel
    {
        /// <summary>
        /// The manager currently subscribed to, kept so its handlers can be detached when the
        /// binding context yields a different one.
        /// </summary>
        private CurrencyManager CurrencyManager = null;

        /// <summary>
        /// Name of the item property copied into each button's Tag.
        /// </summary>
        private const string Id = nameof(Id);
        private object _DataSource;
        private string _DataMember;

        internal event EventHandler<ButtonListItemClickEventArgs> ItemActivated;

        public ButtonList() => InitializeComponent();

        private void button_Click(object sender, System.EventArgs e)
        {
            // Only Button senders raise the event, and the original sender is passed on.
            var button = sender as Button;
            if (button == null) return;

            ItemActivated?.Invoke(sender, new ButtonListItemClickEventArgs(button));
        }

        [TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
        [Category("Data")]
        [DefaultValue(null)]
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                // Reassigning the same reference does not trigger a rebuild.
                if (_DataSource == value) return;
                _DataSource = value;
                SetupControls();
            }
        }

        [Category("Data")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        [DefaultValue("")]
        public string DataMember
        {
            get { return _DataMember; }
            set
            {
                if (_DataMember != value)
                {
                    _DataMember = value;
                    SetupControls();
                }
            }
        }

        protected override void OnBindingContextChanged(System.EventArgs e)
        {
            SetupControls();

            base.OnBindingContextChanged(e);
        }

        private void SetupControls()
        {
            // Nothing is built until both a data source and a binding context exist, so setting
            // properties before the control has a binding context builds nothing.
            if (DataSource == null || BindingContext == null) return;

            CurrencyManager currencyManager;
            try
            {
                // An empty member asks for the manager of the whole list. A source the context
                // rejects leaves the existing buttons as they are.
                currencyManager = (CurrencyManager)BindingContext[DataSource, string.Empty];
            }
            catch (ArgumentException)
            {
                return;
            }

            // Handlers move only when the context hands back a different manager, so repeated
            // rebuilds never subscribe twice.
            if (!ReferenceEquals(CurrencyManager, currencyManager))
            {
                if (CurrencyManager != null)
                {
                    CurrencyManager.ListChanged -= CurrencyManager_ListChanged;
                    CurrencyManager.PositionChanged -= CurrencyManager_PositionChanged;
                }

                CurrencyManager = currencyManager;

                if (CurrencyManager != null)
                {
                    CurrencyManager.ListChanged += CurrencyManager_ListChanged;
                    CurrencyManager.PositionChanged += CurrencyManager_PositionChanged;
                }
            }

            // Old buttons are unhooked and disposed before clearing, so their handlers and handles
            // don't outlive the rebuild.
            SuspendLayout();
            foreach (var button in Controls.OfType<Button>().ToList())
            {
                button.Click -= button_Click;
                button.Dispose();
            }

            Controls.Clear();

            // Walks the items from last to first. Because later-added Top-docked controls dock
            // above earlier ones, item 0 ends up at the top, and TabIndex = i keeps tabbing in
            // list order.
            for (int i = currencyManager.Count - 1; i >= 0; i--)
            {
                var item = currencyManager.List[i];

                var props = currencyManager.GetItemProperties();
                var textProperty = props.Find(DataMember, false);
                var idProperty = props.Find(Id, false);

                var script = item as ScriptNavigationItemModel;

                if (item.GetType() == typeof(ScriptNavigationItemModel))
                {
                    CurrencyManager.ListChanged -= CurrencyManager_ListChanged;
                }

                // If no property is named by DataMember, no button is created for the item.
                if (textProperty != null)
                {
                    Button button = new Button()
                    {
                        Dock = DockStyle.Top,
                        TabIndex = i,
                        Text = textProperty.GetValue(item) ?.ToString(),
                        Tag = item.GetType() == typeof(ScriptNavigationItemModel) ? script.Id.ToString() : idProperty?.GetValue(item) ?.ToString()
                    };
                    button.Click += button_Click;

                    Controls.Add(button);
                }
            }

            ResumeLayout(false);
        }

        private void CurrencyManager_PositionChanged(object sender, System.EventArgs e) => SetupControls();

        private void CurrencyManager_ListChanged(object sender, ListChangedEventArgs e) => SetupControls();
    }
}
