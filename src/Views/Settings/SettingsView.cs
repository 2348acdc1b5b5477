/*
 * A settings panel with three tabs: application appearance (colours, font, footer, language),
 * session settings (frame position and size, session pin), and key bindings edited in a
 * PropertyGrid. After construction, Bind must be called to connect the binding sources and seed
 * the controls from the SettingsModel. The control handlers then write changes into the model and
 * raise events so listeners can apply them. To capture a hotkey, selecting a grid property opens a
 * modal form and subscribes KeyboardInput_InputDetected to the keyboard processor. That handler
 * builds the key string, clears any other binding with the same string, stores the new one and
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Extensions;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Native;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Settings.EventArgs;

namespace BeltaFen.Desktop.Views.Settings
{
    internal class SettingsView : ViewBase
    {
        /// <summary>
        /// Static, so it is shared by every instance. InitialiseHotkeyForm replaces it each time a
        /// binding is edited, and KeyboardInput_InputDetected closes it by setting its
        /// DialogResult.
        /// </summary>
        internal static Form hotKeyForm;

        private Label lbSettings;
        private TabControl tabSettings;
        private TabPage tabAppSettings;
        private ComboBox cbFontName;
        private Label label3;
        private Label label1;
        private TextBox tbBackgroundColor;
        private Label lbBackgroundColor;
        private Button btnBackgroundColor;
        private TabPage tabSessionSettings;
        private TabPage tabKeyBindings;
        private PropertyGrid pgKeyBindings;
        private ColorDialog applicationSettingsBackgroundColorDialog;
        private BindingSource settingsMainBindingSource;
        private BindingSource fontFamilyNamesBindingSource;
        private NumericUpDown nudFontSize;
        private Label lbSessionPin;
        private Label lblSessionPinValue;
        private Button btnGeneratePin;
        private TextBox tbForegroundColor;
        private Label label4;
        private Button btnForegroundColor;
        private TextBox tbFrameColor;
        private Label label2;
        private Button btnFrameColor;
        private ColorDialog applicationSettingsForegroundColorDialog;
        private ColorDialog applicationSettingsFrameColorDialog;
        private Label label5;
        private CheckBox showFooter;
        private BindingSource sessionSettingsBindingSource;
        private TrackBar trackBarVPosition;
        private TrackBar trackBarHPosition;
        private TrackBar trackBarVSize;
        private TrackBar trackBarHSize;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label10;
        private ComboBox cbLanguage;

        private IContainer components = null;
        
        /// <summary>
        /// Supplies the localised message strings used at runtime: Hotkey, Hardcoded, Info and
        /// Cancel.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(SettingsView));

        /// <summary>
        /// The cast uses as, so this is null when the base model is not a SettingsModel.
        /// </summary>
        internal new SettingsModel Model => base.Model as SettingsModel;
        /// <summary>
        /// Compared case-insensitively with the selected grid property's name. A match shows an
        /// information box instead of opening the capture form.
        /// </summary>
        internal string[] HardcodedProperties = new string[]
        {
            "F1", "F2", "F3",
            "F4", "F5", "F6",
            "F7", "F8", "Up",
            "Down", "Left", "Right",
            "AddNewScriptLine", "DeleteScriptLine"
        };

        /// <summary>
        /// The colour, font and hotkey handlers update the model as they raise these events; the
        /// footer and track bar handlers only raise them.
        /// </summary>
        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowFooterCheckboxChanged;
        internal event EventHandler<ColorDialogEventArgs> BackgroundColorChange;
        internal event EventHandler<ColorDialogEventArgs> ForegroundColorChange;
        internal event EventHandler<ColorDialogEventArgs> FrameColorChange;
        internal event EventHandler<ObjectNumberEventArgs> FontWeightChange;
        internal event EventHandler<ObjectIdentifierEventArgs> FontNameChange;
        internal event EventHandler<KeyBindingDomainLikeModelEventArgs> HotkeyChange;
        internal event EventHandler<ResizeControlEventArgs> ControlSizeChanged;
        internal event EventHandler<MoveControlEventArgs> ControlPositionChanged;

        internal SettingsView(SettingsModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
            // Mono fills a combo box from its data source only when the box's binding context
            // changes, which adding the view to the window no longer does: the view gets its own
            // context here, before any handle is created.
            BindingContext = new BindingContext();
            // Shows the pin held by the application model at construction; btnGeneratePin_Click
            // replaces it later.
            lblSessionPinValue.Text = ApplicationContext.Instance.Model.SessionPin;
        }

        /// <summary>
        /// The font selection is set before CurrentChanged is subscribed, so seeding the combo box
        /// does not write FontName or raise FontNameChange.
        /// </summary>
        internal override void Bind()
        {
            settingsMainBindingSource.DataSource = Model;
            // Mono's BindingSource drops a DataMember given before its parent's DataSource.
            fontFamilyNamesBindingSource.DataMember = "FontFamilyNames";

            // FirstOrDefault yields null when no installed family has the stored name.
            cbFontName.SelectedItem = FontFamily.Families.FirstOrDefault(x => x.Name == Model.ApplicationSettings.FontName);
            pgKeyBindings.SelectedObject = Model.KeyBindings;

            // Formatting is enabled and updates flow on property change, so each swatch's
            // BackColor follows its model colour. The click handlers also set BackColor directly.
            tbBackgroundColor.DataBindings.Add("BackColor", Model.ApplicationSettings, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged);
            tbForegroundColor.DataBindings.Add("BackColor", Model.ApplicationSettings, "ForegroundColor", true, DataSourceUpdateMode.OnPropertyChanged);
            tbFrameColor.DataBindings.Add("BackColor", Model.ApplicationSettings, "FrameColor", true, DataSourceUpdateMode.OnPropertyChanged);
            
            // This fires NudFontSize_ValueChanged, but the equality check there returns early. For
            // example, a stored weight of 12 sets Value to 12, 12 == 12, and no event is raised.
            nudFontSize.Value = Model.ApplicationSettings.FontWeight;

            fontFamilyNamesBindingSource.CurrentChanged += FontNameSelectionChanged;

            // Seeding the dialogs makes each one open on the current colour.
            applicationSettingsBackgroundColorDialog.Color = Model.ApplicationSettings.BackgroundColor;
            applicationSettingsForegroundColorDialog.Color = Model.ApplicationSettings.ForegroundColor;
            applicationSettingsFrameColorDialog.Color = Model.ApplicationSettings.FrameColor;

            showFooter.Checked = Model.ApplicationSettings.ShowFooter;
            
            // The track bars are bound to this source's frame location and size properties in
            // InitializeComponent, so they take the model's values here.
            sessionSettingsBindingSource.DataSource = Model.SessionSettings;
        }

        /// <summary>
        /// Cancel leaves everything unchanged. Otherwise the swatch, the model and listeners get
        /// the chosen colour, in that order.
        /// </summary>
        internal void BtnBackgroundColor_Click(object sender, System.EventArgs e)
        {
            if(applicationSettingsBackgroundColorDialog.ShowDialog() == DialogResult.Cancel)
                return;

            Color color = applicationSettingsBackgroundColorDialog.Color;
            tbBackgroundColor.BackColor = color;
            Model.ApplicationSettings.BackgroundColor = color;
            BackgroundColorChange?.Invoke(this, new ColorDialogEventArgs(color));
        }

        internal void BtnForegroundColor_Click(object sender, System.EventArgs e)
        {
            if(applicationSettingsForegroundColorDialog.ShowDialog() == DialogResult.Cancel)
                return;

            Color color = applicationSettingsForegroundColorDialog.Color;
            tbForegroundColor.BackColor = color;
            Model.ApplicationSettings.ForegroundColor = color;
            ForegroundColorChange?.Invoke(this, new ColorDialogEventArgs(color));
        }
        
        internal void BtnFrameColor_Click(object sender, System.EventArgs e)
        {
            if(applicationSettingsFrameColorDialog.ShowDialog() == DialogResult.Cancel)
                return;

            Color color = applicationSettingsFrameColorDialog.Color;
            tbFrameColor.BackColor = color;
            Model.ApplicationSettings.FrameColor = color;
            FrameColorChange?.Invoke(this, new ColorDialogEventArgs(color));
        }

        /// <summary>
        /// Reads the combo box's displayed text, not the binding source's Current item.
        /// </summary>
        internal void FontNameSelectionChanged(object sender, System.EventArgs e)
        {
            var fontName = cbFontName.Text;

            Model.ApplicationSettings.FontName = fontName;
            FontNameChange?.Invoke(this, new ObjectIdentifierEventArgs(fontName));
        }

        /// <summary>
        /// A value below 1 is raised to 1, which re-enters this handler. When 0 is entered, the
        /// nested call stores 1 and raises the event. The outer call then reads 1, finds it equal
        /// to the model and returns.
        /// </summary>
        internal void NudFontSize_ValueChanged(object sender, System.EventArgs e)
        {
            var numericUpDown = sender as NumericUpDown;

            if(numericUpDown.Value < 1)
                numericUpDown.Value = 1;

            // Convert.ToInt32 on a decimal rounds to the nearest integer, with ties going to the
            // even one.
            int fontWeight = Convert.ToInt32(numericUpDown.Value);
            // Returning on an unchanged value keeps redundant FontWeightChange events from firing,
            // including the one from Bind's initial assignment.
            if(Model.ApplicationSettings.FontWeight == fontWeight)
                return;

            Model.ApplicationSettings.FontWeight = fontWeight;

            FontWeightChange?.Invoke(this, new ObjectNumberEventArgs(fontWeight));
        }

        internal void pgKeyBindings_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            var pg = sender as PropertyGrid;

            var accessibleState = pg.AccessibilityObject.State;
            // Acts only when the grid's accessibility state equals Focusable exactly and the new
            // selection is a property row.
            if(accessibleState.Equals(AccessibleStates.Focusable) && e.NewSelection.GridItemType == GridItemType.Property)
            {
                if(HardcodedProperties.Any(x => string.Equals(x, e.NewSelection.PropertyDescriptor.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    MessageBox.Show(rm.GetString("Hotkey") + " " + e.NewSelection.PropertyDescriptor.DisplayName + " " + rm.GetString("Hardcoded"), rm.GetString("Info"), MessageBoxButtons.OK);
                }
                else
                {
                    // Stores the property name; KeyboardInput_InputDetected later parses it into a
                    // KeyBindingType.
                    Model.ActiveKeyBinding = e.NewSelection.PropertyDescriptor.Name;
                    InitialiseHotkeyForm();

                    // Subscribed before ShowDialog because ShowDialog blocks until the form
                    // closes, and the key press has to arrive while it is open.
                    ApplicationContext.Instance.MainController.KeyboardProcessor.KeyboardInput.InputDetected+= KeyboardInput_InputDetected;

                    hotKeyForm.ShowDialog();

                    // Each path in KeyboardInput_InputDetected and the form's cancel button set
                    // Cancel, so this branch runs after every capture.
                    if(hotKeyForm.DialogResult == DialogResult.Cancel)
                    {
                        hotKeyForm.Close();
                        hotKeyForm.Dispose();
                        User32.DoMouseClick();
                        // First throws InvalidOperationException if no grid item has a property
                        // descriptor.
                        GridItem firstProperty = pgKeyBindings.EnumerateAllItems().First(item => item.PropertyDescriptor != null);
                        pgKeyBindings.Focus();
                        // Selecting the parent row moves the selection off the property, so
                        // picking the same property again raises SelectedGridItemChanged again.
                        // The parent is not a property row, so this handler ignores that
                        // selection.
                        firstProperty.Parent.Select();
                        ApplicationContext.Instance.MainController.KeyboardProcessor.KeyboardInput.InputDetected -= KeyboardInput_InputDetected;
                    }
                }
            }
        }

        /// <summary>
        /// Properties of KeyBindingModel without a setter count as fixed shortcuts. Pressing a key
        /// whose code name matches one of them cancels the dialog with nothing changed.
        /// </summary>
        public void KeyboardInput_InputDetected(object sender, KeyboardDeviceEventArgs e)
        {
            Type keyBindingModelType = typeof(KeyBindingModel);

            List<string> fixedShortcutNames = keyBindingModelType.GetProperties().Where(x => x.SetMethod == null).Select(x => x.Name).ToList();

            if(fixedShortcutNames.Contains(e.KeyboardShortcut.KeyCode.ToString()))
            {
                hotKeyForm.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Enum.Parse ignores case and throws if ActiveKeyBinding is not a KeyBindingType
                // name.
                KeyBindingDomainLikeModel newKey = new KeyBindingDomainLikeModel
                {
                    Name = (KeyBindingType)Enum.Parse(typeof(KeyBindingType), Model.ActiveKeyBinding, true),
                    KeyboardShortcut = new KeyboardShortcutModel
                    {
                        KeyCode = e.KeyboardShortcut.KeyCode,
                        RawModifierKeys = e.KeyboardShortcut.RawModifierKeys
                    }
                };

                PropertyInfo propertyThisKey = keyBindingModelType.GetProperty(newKey.Name.ToString());

                IEnumerable<PropertyInfo> keyBindingProperties = keyBindingModelType.GetProperties().Where(x => x.SetMethod != null);

                var kbmKeyboardshortcut = newKey.KeyboardShortcut;
                // Builds the combination as the key name followed by each modifier, joined by " +
                // ". For example, A with Control and Shift gives "A + Control + Shift", and no key
                // with Control gives "Control".
                string newKombination = string.Empty;

                if(kbmKeyboardshortcut.KeyCode != Keys.None)
                    newKombination = kbmKeyboardshortcut.KeyCode.ToString();

                if(kbmKeyboardshortcut.RawModifierKeys != null)
                {
                    foreach(var rmk in kbmKeyboardshortcut.RawModifierKeys)
                    {
                        newKombination += newKombination != string.Empty ? " + " + rmk.ToString() : rmk.ToString();
                    }
                }

                // The first other settable binding whose current string equals the new combination
                // is cleared to an empty string and announced with a null shortcut. The loop stops
                // after that one, and the new key is still assigned below.
                foreach(var keyProperty in keyBindingProperties)
                {
                    object keyValue = keyProperty.GetValue(Model.KeyBindings);
                    if(keyValue.ToString() == newKombination && keyProperty.Name != newKey.Name.ToString() && keyProperty.SetMethod != null && !propertyThisKey.Equals(keyProperty.Name))
                    {
                        Enum.TryParse<KeyBindingType>(keyProperty.Name, out KeyBindingType parsedKeyName);
                        KeyBindingDomainLikeModel clearedKey = new KeyBindingDomainLikeModel
                        {
                            KeyboardShortcut = null,
                            Name = parsedKeyName
                        };

                        keyProperty.SetValue(Model.KeyBindings, string.Empty);
                        HotkeyChange?.Invoke(this, new KeyBindingDomainLikeModelEventArgs(clearedKey));

                        pgKeyBindings.SelectedObject = Model.KeyBindings;

                        // Unsubscribing again in pgKeyBindings_SelectedGridItemChanged after the
                        // dialog returns is harmless; removing a handler that is not attached does
                        // nothing.
                        ApplicationContext.Instance.MainController.KeyboardProcessor.KeyboardInput.InputDetected -= KeyboardInput_InputDetected;

                        hotKeyForm.DialogResult = DialogResult.Cancel;

                        break;
                    }
                }

                // Listeners hear about the new key before its string is written into the model
                // property.
                HotkeyChange?.Invoke(this, new KeyBindingDomainLikeModelEventArgs(newKey));

                propertyThisKey.SetValue(Model.KeyBindings, newKombination);
                // Reassigning SelectedObject makes the grid show the updated strings.
                pgKeyBindings.SelectedObject = Model.KeyBindings;
                // Setting DialogResult on the modal form closes it and returns control to
                // pgKeyBindings_SelectedGridItemChanged.
                hotKeyForm.DialogResult = DialogResult.Cancel;
            }
        }
        /// <summary>
        /// Builds a new dialog each time. The cancel button's DialogResult is Cancel and it is also
        /// the form's CancelButton, so Escape cancels too. The key combination comes from the
        /// keyboard processor's event, not from the text box.
        /// </summary>
        internal void InitialiseHotkeyForm()
        {
            hotKeyForm = new Form();
            string title = rm.GetString("Hotkey");
            Button cancel = new Button();
            TextBox textBox = new TextBox();
            Label textLabel = new Label { };

            cancel.Text = rm.GetString("Cancel");
            cancel.Location = new Point(200, 230);
            cancel.DialogResult = DialogResult.Cancel;

            textLabel.Text = title;
            textLabel.Location = new Point(30, 100);
            textLabel.Width = 50;

            textBox.Location = new Point(90, 98);
            textBox.Width = 183;

            hotKeyForm.Text = title;
            hotKeyForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            hotKeyForm.MaximizeBox = false;
            hotKeyForm.MinimizeBox = false;
            hotKeyForm.CancelButton = cancel;
            hotKeyForm.StartPosition = FormStartPosition.CenterScreen;

            hotKeyForm.Controls.Add(cancel);
            hotKeyForm.Controls.Add(textLabel);
            hotKeyForm.Controls.Add(textBox);
            textBox.Select();
        }
        /// <summary>
        /// Writes the new pin to the sessionPin key of the executable's appSettings and saves only
        /// the modified values. RefreshSection makes later ConfigurationManager reads see the new
        /// value. The label and the shared application model are then updated, and the model is
        /// notified.
        /// </summary>
        private void btnGeneratePin_Click(object sender, System.EventArgs e)
        {
            string sessionPin = ApplicationContext.Instance.Model.GenerateRandomNumber();
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            KeyValueConfigurationCollection keyCollection = config.AppSettings.Settings;
            keyCollection["sessionPin"].Value = sessionPin;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
            lblSessionPinValue.Text = sessionPin;

            ApplicationContext.Instance.Model.SessionPin = sessionPin;

            ApplicationContext.Instance.Model.OnSessionPinChanged(sessionPin);
        }

        /// <summary>
        /// Does not write ShowFooter itself; it only raises the event when the box differs from the
        /// model. That is why Bind's initial assignment raises nothing. The check box, not the
        /// view, is passed as sender.
        /// </summary>
        private void ShowFooter_CheckedChanged(object sender, System.EventArgs e)
        {
            var checkBox = sender as CheckBox;

            if(checkBox == null)
                return;

            if(Model.ApplicationSettings.ShowFooter != checkBox.Checked)
                ShowFooterCheckboxChanged?.Invoke(sender, new CheckboxCheckedChangedEventArgs
                {
                    CheckedState = checkBox.Checked
                });
        }

        /// <summary>
        /// Each size event carries both dimensions, the other one taken from the partner track bar.
        /// Both bars run from 0 to their Maximum of 100.
        /// </summary>
        private void TrackBarHSize_Scroll(object sender, System.EventArgs e)
        {
            var trackBar = sender as TrackBar;
            if(trackBar == null)
                return;

            ControlSizeChanged?.Invoke(this, new ResizeControlEventArgs
            {
                Height = trackBarVSize.Value,
                Width = trackBar.Value
            });
        }


        private void TrackBarVSize_Scroll(object sender, System.EventArgs e)
        {
            var trackBar = sender as TrackBar;
            if(trackBar == null)
                return;

            ControlSizeChanged?.Invoke(this, new ResizeControlEventArgs
            {
                Height = trackBar.Value,
                Width = trackBarHSize.Value
            });
        }


        /// <summary>
        /// Like the size handlers, this sends both coordinates and takes the vertical one from
        /// trackBarVPosition.
        /// </summary>
        private void TrackBarHPosition_Scroll(object sender, System.EventArgs e)
        {
            TrackBar trackBar = sender as TrackBar;
            if(trackBar == null)
                return;

            ControlPositionChanged?.Invoke(this, new MoveControlEventArgs
            {
                LocationX = trackBar.Value,
                LocationY = trackBarVPosition.Value
            });
        }

        private void TrackBarVPosition_Scroll(object sender, System.EventArgs e)
        {
            TrackBar trackBar = sender as TrackBar;
            if(trackBar == null)
                return;

            ControlPositionChanged?.Invoke(this, new MoveControlEventArgs
            {
                LocationX = trackBarHPosition.Value,
                LocationY = trackBar.Value
            });
        }

        /// <summary>
        /// Only the exact texts English and Norsk have an effect. Each writes the language key to
        /// configuration and restarts the application; any other item text does nothing.
        /// </summary>
        private void CbLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var selectedValue = cbLanguage.GetItemText(cbLanguage.SelectedItem);

            ChangeLanguage changeLanguage = new ChangeLanguage();

            switch(selectedValue)
            {
                case "English":
                    changeLanguage.UpdateConfiguration("language", "en");
                    System.Windows.Forms.Application.Restart();
                    break;
                case "Norsk":
                    changeLanguage.UpdateConfiguration("language", "no");
                    System.Windows.Forms.Application.Restart();
                    break;
            }
        }

        /// <summary>
        /// The components container owns the three binding sources created with it, so disposing it
        /// disposes them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding sources get types as their data sources here, so bindings know the property
        /// shape before Bind supplies real instances. Everything between SuspendLayout or BeginInit
        /// and the matching ResumeLayout or EndInit is applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsView));
            lbSettings = new Label();
            tabSettings = new TabControl();
            tabAppSettings = new TabPage();
            label10 = new Label();
            cbLanguage = new ComboBox();
            label5 = new Label();
            showFooter = new CheckBox();
            tbFrameColor = new TextBox();
            label2 = new Label();
            btnFrameColor = new Button();
            tbForegroundColor = new TextBox();
            label4 = new Label();
            btnForegroundColor = new Button();
            nudFontSize = new NumericUpDown();
            cbFontName = new ComboBox();
            fontFamilyNamesBindingSource = new BindingSource(components);
            settingsMainBindingSource = new BindingSource(components);
            label3 = new Label();
            label1 = new Label();
            tbBackgroundColor = new TextBox();
            lbBackgroundColor = new Label();
            btnBackgroundColor = new Button();
            tabSessionSettings = new TabPage();
            label9 = new Label();
            label8 = new Label();
            label7 = new Label();
            label6 = new Label();
            trackBarVPosition = new TrackBar();
            sessionSettingsBindingSource = new BindingSource(components);
            trackBarHPosition = new TrackBar();
            trackBarVSize = new TrackBar();
            trackBarHSize = new TrackBar();
            btnGeneratePin = new Button();
            lblSessionPinValue = new Label();
            lbSessionPin = new Label();
            tabKeyBindings = new TabPage();
            pgKeyBindings = new PropertyGrid();
            applicationSettingsBackgroundColorDialog = new ColorDialog();
            applicationSettingsForegroundColorDialog = new ColorDialog();
            applicationSettingsFrameColorDialog = new ColorDialog();
            tabSettings.SuspendLayout();
            tabAppSettings.SuspendLayout();
            ((ISupportInitialize)nudFontSize).BeginInit();
            ((ISupportInitialize)fontFamilyNamesBindingSource).BeginInit();
            ((ISupportInitialize)settingsMainBindingSource).BeginInit();
            tabSessionSettings.SuspendLayout();
            ((ISupportInitialize)trackBarVPosition).BeginInit();
            ((ISupportInitialize)sessionSettingsBindingSource).BeginInit();
            ((ISupportInitialize)trackBarHPosition).BeginInit();
            ((ISupportInitialize)trackBarVSize).BeginInit();
            ((ISupportInitialize)trackBarHSize).BeginInit();
            tabKeyBindings.SuspendLayout();
            SuspendLayout();
            // 
            // lbSettings
            // 
            lbSettings.BackColor = Color.Transparent;
            resources.ApplyResources(lbSettings, "lbSettings");
            lbSettings.ForeColor = Color.Black;
            lbSettings.Name = "lbSettings";
            // 
            // tabSettings
            // 
            tabSettings.Controls.Add(tabAppSettings);
            tabSettings.Controls.Add(tabSessionSettings);
            tabSettings.Controls.Add(tabKeyBindings);
            resources.ApplyResources(tabSettings, "tabSettings");
            tabSettings.Name = "tabSettings";
            tabSettings.SelectedIndex = 0;
            // 
            // tabAppSettings
            // 
            tabAppSettings.Controls.Add(label10);
            tabAppSettings.Controls.Add(cbLanguage);
            tabAppSettings.Controls.Add(label5);
            tabAppSettings.Controls.Add(showFooter);
            tabAppSettings.Controls.Add(tbFrameColor);
            tabAppSettings.Controls.Add(label2);
            tabAppSettings.Controls.Add(btnFrameColor);
            tabAppSettings.Controls.Add(tbForegroundColor);
            tabAppSettings.Controls.Add(label4);
            tabAppSettings.Controls.Add(btnForegroundColor);
            tabAppSettings.Controls.Add(nudFontSize);
            tabAppSettings.Controls.Add(cbFontName);
            tabAppSettings.Controls.Add(label3);
            tabAppSettings.Controls.Add(label1);
            tabAppSettings.Controls.Add(tbBackgroundColor);
            tabAppSettings.Controls.Add(lbBackgroundColor);
            tabAppSettings.Controls.Add(btnBackgroundColor);
            resources.ApplyResources(tabAppSettings, "tabAppSettings");
            tabAppSettings.Name = "tabAppSettings";
            tabAppSettings.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            // 
            // cbLanguage
            // 
            cbLanguage.DisplayMember = "English";
            cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLanguage.FormattingEnabled = true;
            cbLanguage.Items.AddRange(new object[]
            {
                resources.GetString("cbLanguage.Items"),
                resources.GetString("cbLanguage.Items1")
            });
            resources.ApplyResources(cbLanguage, "cbLanguage");
            cbLanguage.Name = "cbLanguage";
            cbLanguage.ValueMember = "English";
            cbLanguage.SelectedIndexChanged += CbLanguage_SelectedIndexChanged;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // showFooter
            // 
            resources.ApplyResources(showFooter, "showFooter");
            showFooter.Name = "showFooter";
            showFooter.UseVisualStyleBackColor = true;
            showFooter.CheckedChanged += ShowFooter_CheckedChanged;
            // 
            // tbFrameColor
            // 
            resources.ApplyResources(tbFrameColor, "tbFrameColor");
            tbFrameColor.Name = "tbFrameColor";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // btnFrameColor
            // 
            resources.ApplyResources(btnFrameColor, "btnFrameColor");
            btnFrameColor.Name = "btnFrameColor";
            btnFrameColor.UseVisualStyleBackColor = true;
            btnFrameColor.Click += BtnFrameColor_Click;
            // 
            // tbForegroundColor
            // 
            resources.ApplyResources(tbForegroundColor, "tbForegroundColor");
            tbForegroundColor.Name = "tbForegroundColor";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // btnForegroundColor
            // 
            resources.ApplyResources(btnForegroundColor, "btnForegroundColor");
            btnForegroundColor.Name = "btnForegroundColor";
            btnForegroundColor.UseVisualStyleBackColor = true;
            btnForegroundColor.Click += BtnForegroundColor_Click;
            // 
            // nudFontSize
            // 
            resources.ApplyResources(nudFontSize, "nudFontSize");
            nudFontSize.Maximum = 1000;
            nudFontSize.Name = "nudFontSize";
            nudFontSize.ValueChanged += NudFontSize_ValueChanged;
            // 
            // cbFontName
            // 
            resources.ApplyResources(cbFontName, "cbFontName");
            cbFontName.DataSource = fontFamilyNamesBindingSource;
            cbFontName.DisplayMember = "Name";
            cbFontName.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFontName.FormattingEnabled = true;
            cbFontName.Name = "cbFontName";
            cbFontName.ValueMember = "Name";
            // 
            // fontFamilyNamesBindingSource
            // 
            fontFamilyNamesBindingSource.DataMember = "FontFamilyNames";
            fontFamilyNamesBindingSource.DataSource = settingsMainBindingSource;
            // 
            // settingsMainBindingSource
            // 
            settingsMainBindingSource.DataSource = typeof(SettingsModel);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // tbBackgroundColor
            // 
            resources.ApplyResources(tbBackgroundColor, "tbBackgroundColor");
            tbBackgroundColor.Name = "tbBackgroundColor";
            // 
            // lbBackgroundColor
            // 
            resources.ApplyResources(lbBackgroundColor, "lbBackgroundColor");
            lbBackgroundColor.Name = "lbBackgroundColor";
            // 
            // btnBackgroundColor
            // 
            resources.ApplyResources(btnBackgroundColor, "btnBackgroundColor");
            btnBackgroundColor.Name = "btnBackgroundColor";
            btnBackgroundColor.UseVisualStyleBackColor = true;
            btnBackgroundColor.Click += BtnBackgroundColor_Click;
            // 
            // tabSessionSettings
            // 
            tabSessionSettings.Controls.Add(label9);
            tabSessionSettings.Controls.Add(label8);
            tabSessionSettings.Controls.Add(label7);
            tabSessionSettings.Controls.Add(label6);
            tabSessionSettings.Controls.Add(trackBarVPosition);
            tabSessionSettings.Controls.Add(trackBarHPosition);
            tabSessionSettings.Controls.Add(trackBarVSize);
            tabSessionSettings.Controls.Add(trackBarHSize);
            tabSessionSettings.Controls.Add(btnGeneratePin);
            tabSessionSettings.Controls.Add(lblSessionPinValue);
            tabSessionSettings.Controls.Add(lbSessionPin);
            resources.ApplyResources(tabSessionSettings, "tabSessionSettings");
            tabSessionSettings.Name = "tabSessionSettings";
            tabSessionSettings.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // trackBarVPosition
            // 
            trackBarVPosition.DataBindings.Add(new Binding("Tag", sessionSettingsBindingSource, "SecondaryScreenFrameLocationY", true));
            trackBarVPosition.DataBindings.Add(new Binding("Value", sessionSettingsBindingSource, "SecondaryScreenFrameLocationY", true));
            resources.ApplyResources(trackBarVPosition, "trackBarVPosition");
            trackBarVPosition.Maximum = 100;
            trackBarVPosition.Name = "trackBarVPosition";
            trackBarVPosition.TickStyle = TickStyle.None;
            trackBarVPosition.Scroll += TrackBarVPosition_Scroll;
            // 
            // sessionSettingsBindingSource
            // 
            sessionSettingsBindingSource.DataSource = typeof(SessionSettingsModel);
            // 
            // trackBarHPosition
            // 
            trackBarHPosition.DataBindings.Add(new Binding("Tag", sessionSettingsBindingSource, "SecondaryScreenFrameLocationX", true));
            trackBarHPosition.DataBindings.Add(new Binding("Value", sessionSettingsBindingSource, "SecondaryScreenFrameLocationX", true));
            resources.ApplyResources(trackBarHPosition, "trackBarHPosition");
            trackBarHPosition.Maximum = 100;
            trackBarHPosition.Name = "trackBarHPosition";
            trackBarHPosition.TickStyle = TickStyle.None;
            trackBarHPosition.Scroll += TrackBarHPosition_Scroll;
            // 
            // trackBarVSize
            // 
            trackBarVSize.DataBindings.Add(new Binding("Tag", sessionSettingsBindingSource, "SecondaryScreenFrameHeight", true));
            trackBarVSize.DataBindings.Add(new Binding("Value", sessionSettingsBindingSource, "SecondaryScreenFrameHeight", true));
            resources.ApplyResources(trackBarVSize, "trackBarVSize");
            trackBarVSize.Maximum = 100;
            trackBarVSize.Name = "trackBarVSize";
            trackBarVSize.TickStyle = TickStyle.None;
            trackBarVSize.Scroll += TrackBarVSize_Scroll;
            // 
            // trackBarHSize
            // 
            trackBarHSize.DataBindings.Add(new Binding("Tag", sessionSettingsBindingSource, "SecondaryScreenFrameWidth", true));
            trackBarHSize.DataBindings.Add(new Binding("Value", sessionSettingsBindingSource, "SecondaryScreenFrameWidth", true));
            resources.ApplyResources(trackBarHSize, "trackBarHSize");
            trackBarHSize.Maximum = 100;
            trackBarHSize.Name = "trackBarHSize";
            trackBarHSize.TickStyle = TickStyle.None;
            trackBarHSize.Scroll += TrackBarHSize_Scroll;
            // 
            // btnGeneratePin
            // 
            resources.ApplyResources(btnGeneratePin, "btnGeneratePin");
            btnGeneratePin.Name = "btnGeneratePin";
            btnGeneratePin.UseVisualStyleBackColor = true;
            btnGeneratePin.Click += btnGeneratePin_Click;
            // 
            // lblSessionPinValue
            // 
            resources.ApplyResources(lblSessionPinValue, "lblSessionPinValue");
            lblSessionPinValue.CausesValidation = false;
            lblSessionPinValue.Name = "lblSessionPinValue";
            // 
            // lbSessionPin
            // 
            resources.ApplyResources(lbSessionPin, "lbSessionPin");
            lbSessionPin.Name = "lbSessionPin";
            // 
            // tabKeyBindings
            // 
            tabKeyBindings.Controls.Add(pgKeyBindings);
            resources.ApplyResources(tabKeyBindings, "tabKeyBindings");
            tabKeyBindings.Name = "tabKeyBindings";
            tabKeyBindings.UseVisualStyleBackColor = true;
            // 
            // pgKeyBindings
            // 
            pgKeyBindings.AccessibleRole = AccessibleRole.None;
            pgKeyBindings.Cursor = Cursors.Default;
            // Mono's PropertyGrid has no DisabledItemForeColor or SelectedItemWithFocus colours: they are not set.
            resources.ApplyResources(pgKeyBindings, "pgKeyBindings");
            pgKeyBindings.Name = "pgKeyBindings";
            pgKeyBindings.SelectedObject = pgKeyBindings;
            pgKeyBindings.Tag = "";
            pgKeyBindings.SelectedGridItemChanged += pgKeyBindings_SelectedGridItemChanged;
            // 
            // SettingsView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabSettings);
            Controls.Add(lbSettings);
            Name = "SettingsView";
            tabSettings.ResumeLayout(false);
            tabAppSettings.ResumeLayout(false);
            tabAppSettings.PerformLayout();
            ((ISupportInitialize)nudFontSize).EndInit();
            ((ISupportInitialize)fontFamilyNamesBindingSource).EndInit();
            ((ISupportInitialize)settingsMainBindingSource).EndInit();
            tabSessionSettings.ResumeLayout(false);
            tabSessionSettings.PerformLayout();
            ((ISupportInitialize)trackBarVPosition).EndInit();
            ((ISupportInitialize)sessionSettingsBindingSource).EndInit();
            ((ISupportInitialize)trackBarHPosition).EndInit();
            ((ISupportInitialize)trackBarVSize).EndInit();
            ((ISupportInitialize)trackBarHSize).EndInit();
            tabKeyBindings.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
