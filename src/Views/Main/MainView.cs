/*
 * Hosts the main window: four panels registered in Areas receive views for the left, center,
 * bottom and right regions, and a menu panel holds F1–F8 labels, a language picker and a Bluetooth
 * toggle. Clicking a menu label sends the navigator the same command as pressing that key. Public
 * handlers let outside callers show or hide the right, bottom and menu panels. WndProc blocks
 * moving and title-bar double-clicks and reports display changes through ScreensChanged.
 */
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Speaker.Details;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using WindowsDisplayAPI;

namespace BeltaFen.Desktop.Views.Main
{
    /// <summary>
    /// Representation of the view for the main application.
    /// </summary>
    internal class MainView : Form
    {
        /// <summary>
        /// Win32 message and system-command identifiers that WndProc intercepts.
        /// </summary>
        private const int WM_DISPLAYCHANGE = 0x007E;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        private const int WM_CONTEXTMENU = 0x7B;
        /// <summary>
        /// Maps each layout region to the panel that hosts views for it; it is filled after
        /// InitializeComponent, because the panels are null before that call.
        /// </summary>
        internal readonly Dictionary<ViewAreaTypes, Control> Areas;

        private ToolStripContainer toolStripContainer1;
        private Panel LeftNavigationArea;
        private Panel pnlMenu;
        private Label lbSwitchMode;
        private Label lbF8Settings;
        private Label lbF8;
        private Label lbF7Setup;
        private Label lbF7;
        private Label lbF6Scripts;
        private Label lbF6;
        private Label lbF5Speakers;
        private Label lbF5;
        private Label lbF4Categories;
        private Label lbF4;
        private Label lbF3List;
        private Label lbF3;
        private Label lbF2Add;
        private Label lbF2;
        private Label lbF1File;
        private Label lbF1;
        private Panel captioningPanel;
        private Panel bottomPanel;
        private Components.ToggleButton toggleButton1;
        private Label label1;
        private Panel rightPanel;

        internal MainView()
        {
            InitializeComponent();
            this.Areas = new Dictionary<ViewAreaTypes, Control>
            {
                { ViewAreaTypes.Left, this.LeftNavigationArea },
                { ViewAreaTypes.Center, this.captioningPanel },
                { ViewAreaTypes.Bottom, this.bottomPanel },
                { ViewAreaTypes.Right, this.rightPanel },
            };
            // The form gets key events before the focused child control does.
            KeyPreview = true;
            DragDrop += MainView_DragDrop;
        }
       /// <summary>
       /// With both flags false, the title bar shows neither the maximize nor the minimize button.
       /// </summary>
       private void MainView_Load(Object sender, System.EventArgs e)
        {
            MaximizeBox = false;
            MinimizeBox = false;

        }

        void MainView_DragDrop(object sender, DragEventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// True first activates the script preview controller and then shows the right panel;
        /// false, the default, only hides the panel.
        /// </summary>
        internal void ScriptPlayMode_StatusChangeDetected(bool status = false)
        {
            if(status)
            {
                ApplicationContext.Instance.MainController.Navigator
                    .ActivateController<BeltaFen.Desktop.Views.Script.Preview.ScriptPreviewController>();
            }
            this.rightPanel.Visible = status;
        }

        /// <summary>
        /// The shortcut argument is never read, so any detected command flips the menu and the
        /// navigation panel; the border is sizable while the menu shows and absent otherwise.
        /// </summary>
        internal void KeyboardProcessor_CommandDetected(KeyboardShortcut keyboardShortcut)
        {
            pnlMenu.Visible = !pnlMenu.Visible;
            LeftNavigationArea.Visible = !LeftNavigationArea.Visible;
            FormBorderStyle =  pnlMenu.Visible ? FormBorderStyle.Sizable : FormBorderStyle.None;
            // Setting Maximized on an already maximized window changes nothing, so the window is
            // restored first to make it recompute its maximized bounds for the new border.
            this.WindowState = FormWindowState.Normal;
            this.WindowState = FormWindowState.Maximized;
            this.MaximizeBox = true;
            this.MaximizeBox = false;

            this.captioningPanel.Dock = DockStyle.Fill;
        }
        internal void ApplicationSettings_ShowFooterChanged(bool isChecked)
        {
            this.bottomPanel.Visible = isChecked;
        }
        internal event EventHandler<OutputDeviceEventArgs> ScreensChanged;

        /// <summary>
        /// Display changes raise ScreensChanged and then still reach the base handler; move
        /// commands return early; non-client double-clicks and context-menu requests get a zero
        /// result and skip default handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_DISPLAYCHANGE:
                    Debug.WriteLine("WM_DISPLAYCHANGE");
                    this.ScreensChanged?.Invoke(this, new OutputDeviceEventArgs(new ScreenDevice(Screen.AllScreens.ToList())));
                    break;

                case WM_SYSCOMMAND:
                    // The system uses the low four bits of wParam, so they are masked off: a
                    // title-bar drag arrives as 0xF012 and masks to SC_MOVE, 0xF010.
                    int command = m.WParam.ToInt32() & 0xfff0;
                    if (command == SC_MOVE)
                    {

                        return;
                    }
                    break;
            }
            if (m.Msg == WM_NCLBUTTONDBLCLK || m.Msg == WM_CONTEXTMENU)
            {
                m.Result = IntPtr.Zero;

            }
            else base.WndProc(ref m);

        }

        /// <summary>
        /// If Bluetooth fails to start, the toggle is set back to off so its display matches the
        /// actual state.
        /// </summary>
        private void toggleButton1_SliderValueChanged(object sender, System.EventArgs e)
        {
            if (this.toggleButton1.IsOn)
            {
                if (!Bluetooth.Start())
                {                    
                    this.toggleButton1.IsOn = false;
                }
            }
            else
            {
                Bluetooth.Stop();
            }
        }
        /// <summary>
        /// The key label and its caption label share this handler; F2–F8 follow the same pattern
        /// with their own key.
        /// </summary>
        private void F1_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F1 } });
        }

        private void F2_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F2 } });
        }

        private void F3_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F3 } });
        }

        private void F4_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F4 } });
        }

        private void F5_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F5 } });
        }

        private void F6_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F6 } });
        }

        private void F7_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F7 } });
        }

        private void F8_Click(object sender, System.EventArgs e)
        {
            ApplicationContext.Instance.MainController.Navigator.ProcessCommand(this, new CommandEventArgs { KeyboardShortcut = new Desktop.Models.KeyboardShortcut { KeyCode = Keys.F8 } });
        }

        private void label2_Click(object sender, System.EventArgs e)
        {
           
        }

        /// <summary>
        /// Only "English" and "Norsk" write a language code and restart the application so it takes
        /// effect; any other text changes nothing.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string selected = this.comboBox1.GetItemText(this.comboBox1.SelectedItem);
            ChangeLanguage cl = new ChangeLanguage();
            switch (selected)
            {
                case "English":
                    cl.UpdateConfiguration("language", "en");
                    Application.Restart();
                    break;
                case "Norsk":
                    cl.UpdateConfiguration("language", "no");
                    Application.Restart();
                    break;

            }

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private Label lblBluetoothBroadcast;
        private Label label2;
        private ComboBox comboBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The five panels go into the tool-strip container's content panel, and sizes, positions
        /// and text come from the form's localized resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.captioningPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.LeftNavigationArea = new System.Windows.Forms.Panel();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lbSwitchMode = new System.Windows.Forms.Label();
            this.lblBluetoothBroadcast = new System.Windows.Forms.Label();
            this.lbF8Settings = new System.Windows.Forms.Label();
            this.lbF8 = new System.Windows.Forms.Label();
            this.lbF7Setup = new System.Windows.Forms.Label();
            this.lbF7 = new System.Windows.Forms.Label();
            this.lbF6Scripts = new System.Windows.Forms.Label();
            this.lbF6 = new System.Windows.Forms.Label();
            this.lbF5Speakers = new System.Windows.Forms.Label();
            this.lbF5 = new System.Windows.Forms.Label();
            this.lbF4Categories = new System.Windows.Forms.Label();
            this.lbF4 = new System.Windows.Forms.Label();
            this.lbF3List = new System.Windows.Forms.Label();
            this.lbF3 = new System.Windows.Forms.Label();
            this.lbF2Add = new System.Windows.Forms.Label();
            this.lbF2 = new System.Windows.Forms.Label();
            this.lbF1File = new System.Windows.Forms.Label();
            this.lbF1 = new System.Windows.Forms.Label();
            this.toggleButton1 = new BeltaFen.Desktop.Components.ToggleButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.captioningPanel);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.rightPanel);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.bottomPanel);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.LeftNavigationArea);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pnlMenu);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // captioningPanel
            // 
            resources.ApplyResources(this.captioningPanel, "captioningPanel");
            this.captioningPanel.Name = "captioningPanel";
            // 
            // rightPanel
            // 
            this.rightPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.rightPanel, "rightPanel");
            this.rightPanel.Name = "rightPanel";
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // LeftNavigationArea
            // 
            this.LeftNavigationArea.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.LeftNavigationArea, "LeftNavigationArea");
            this.LeftNavigationArea.Name = "LeftNavigationArea";
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlMenu.Controls.Add(this.label2);
            this.pnlMenu.Controls.Add(this.comboBox1);
            this.pnlMenu.Controls.Add(this.lbSwitchMode);
            this.pnlMenu.Controls.Add(this.toggleButton1);
            this.pnlMenu.Controls.Add(this.lblBluetoothBroadcast);
            this.pnlMenu.Controls.Add(this.lbF8Settings);
            this.pnlMenu.Controls.Add(this.lbF8);
            this.pnlMenu.Controls.Add(this.lbF7Setup);
            this.pnlMenu.Controls.Add(this.lbF7);
            this.pnlMenu.Controls.Add(this.lbF6Scripts);
            this.pnlMenu.Controls.Add(this.lbF6);
            this.pnlMenu.Controls.Add(this.lbF5Speakers);
            this.pnlMenu.Controls.Add(this.lbF5);
            this.pnlMenu.Controls.Add(this.lbF4Categories);
            this.pnlMenu.Controls.Add(this.lbF4);
            this.pnlMenu.Controls.Add(this.lbF3List);
            this.pnlMenu.Controls.Add(this.lbF3);
            this.pnlMenu.Controls.Add(this.lbF2Add);
            this.pnlMenu.Controls.Add(this.lbF2);
            this.pnlMenu.Controls.Add(this.lbF1File);
            this.pnlMenu.Controls.Add(this.lbF1);
            resources.ApplyResources(this.pnlMenu, "pnlMenu");
            this.pnlMenu.Name = "pnlMenu";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "English";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.ValueMember = "English";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lbSwitchMode
            // 
            resources.ApplyResources(this.lbSwitchMode, "lbSwitchMode");
            this.lbSwitchMode.Name = "lbSwitchMode";
            // 
            // lblBluetoothBroadcast
            // 
            resources.ApplyResources(this.lblBluetoothBroadcast, "lblBluetoothBroadcast");
            this.lblBluetoothBroadcast.Name = "lblBluetoothBroadcast";
            // 
            // lbF8Settings
            // 
            resources.ApplyResources(this.lbF8Settings, "lbF8Settings");
            this.lbF8Settings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF8Settings.Name = "lbF8Settings";
            this.lbF8Settings.Click += new System.EventHandler(this.F8_Click);
            // 
            // lbF8
            // 
            resources.ApplyResources(this.lbF8, "lbF8");
            this.lbF8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF8.Name = "lbF8";
            this.lbF8.Click += new System.EventHandler(this.F8_Click);
            // 
            // lbF7Setup
            // 
            resources.ApplyResources(this.lbF7Setup, "lbF7Setup");
            this.lbF7Setup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF7Setup.Name = "lbF7Setup";
            this.lbF7Setup.Click += new System.EventHandler(this.F7_Click);
            // 
            // lbF7
            // 
            resources.ApplyResources(this.lbF7, "lbF7");
            this.lbF7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF7.Name = "lbF7";
            this.lbF7.Click += new System.EventHandler(this.F7_Click);
            // 
            // lbF6Scripts
            // 
            resources.ApplyResources(this.lbF6Scripts, "lbF6Scripts");
            this.lbF6Scripts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF6Scripts.Name = "lbF6Scripts";
            this.lbF6Scripts.Click += new System.EventHandler(this.F6_Click);
            // 
            // lbF6
            // 
            resources.ApplyResources(this.lbF6, "lbF6");
            this.lbF6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF6.Name = "lbF6";
            this.lbF6.Click += new System.EventHandler(this.F6_Click);
            // 
            // lbF5Speakers
            // 
            resources.ApplyResources(this.lbF5Speakers, "lbF5Speakers");
            this.lbF5Speakers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF5Speakers.Name = "lbF5Speakers";
            this.lbF5Speakers.Click += new System.EventHandler(this.F5_Click);
            // 
            // lbF5
            // 
            resources.ApplyResources(this.lbF5, "lbF5");
            this.lbF5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF5.Name = "lbF5";
            this.lbF5.Click += new System.EventHandler(this.F5_Click);
            // 
            // lbF4Categories
            // 
            resources.ApplyResources(this.lbF4Categories, "lbF4Categories");
            this.lbF4Categories.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF4Categories.Name = "lbF4Categories";
            this.lbF4Categories.Click += new System.EventHandler(this.F4_Click);
            // 
            // lbF4
            // 
            resources.ApplyResources(this.lbF4, "lbF4");
            this.lbF4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF4.Name = "lbF4";
            this.lbF4.Click += new System.EventHandler(this.F4_Click);
            // 
            // lbF3List
            // 
            resources.ApplyResources(this.lbF3List, "lbF3List");
            this.lbF3List.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF3List.Name = "lbF3List";
            this.lbF3List.Click += new System.EventHandler(this.F3_Click);
            // 
            // lbF3
            // 
            resources.ApplyResources(this.lbF3, "lbF3");
            this.lbF3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF3.Name = "lbF3";
            this.lbF3.Click += new System.EventHandler(this.F3_Click);
            // 
            // lbF2Add
            // 
            resources.ApplyResources(this.lbF2Add, "lbF2Add");
            this.lbF2Add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF2Add.Name = "lbF2Add";
            this.lbF2Add.Click += new System.EventHandler(this.F2_Click);
            // 
            // lbF2
            // 
            resources.ApplyResources(this.lbF2, "lbF2");
            this.lbF2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF2.Name = "lbF2";
            this.lbF2.Click += new System.EventHandler(this.F2_Click);
            // 
            // lbF1File
            // 
            resources.ApplyResources(this.lbF1File, "lbF1File");
            this.lbF1File.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF1File.Name = "lbF1File";
            this.lbF1File.Click += new System.EventHandler(this.F1_Click);
            // 
            // lbF1
            // 
            resources.ApplyResources(this.lbF1, "lbF1");
            this.lbF1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbF1.Name = "lbF1";
            this.lbF1.Click += new System.EventHandler(this.F1_Click);
            // 
            // toggleButton1
            // 
            resources.ApplyResources(this.toggleButton1, "toggleButton1");
            this.toggleButton1.BorderColor = System.Drawing.Color.LightGray;
            this.toggleButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.toggleButton1.ForeColor = System.Drawing.Color.White;
            this.toggleButton1.IsOn = false;
            this.toggleButton1.Name = "toggleButton1";
            this.toggleButton1.OffColor = System.Drawing.Color.DimGray;
            this.toggleButton1.OffText = "OFF";
            this.toggleButton1.OnColor = System.Drawing.Color.LightGray;
            this.toggleButton1.OnText = "ON";
            this.toggleButton1.TextEnabled = true;
            this.toggleButton1.SliderValueChanged += new BeltaFen.Desktop.Components.ToggleButton.SliderChangedEventHandler(this.toggleButton1_SliderValueChanged);
            // 
            // MainView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "MainView";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainView_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
