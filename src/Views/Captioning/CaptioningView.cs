/*
 * Shows the caption areas and keeps them in step with the application settings. Bind sets the
 * binding source and subscribes to the area container and to four settings events. OnLoad and any
 * add, remove or reset in the container call SetupControls to rebuild the grid. Colour and font
 * changes update the existing boxes in place. Key handlers mark all input in the boxes as handled.
 */
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.EventArgs;

using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#pragma warning disable SA1600
namespace BeltaFen.Desktop.Views.Captioning
{
    /// <summary>
    /// Captioning <see cref="UserControl"/> view.
    /// </summary>
    internal partial class CaptioningView : ViewBase
    {
        /// <summary>
        /// Set by each rebuild to the last box it creates.
        /// </summary>
        internal ExtendedRichTextBox richTextBox;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private BindingSource modelBindingSource;
        /// <summary>
        /// Created on the first SetupControls call.
        /// </summary>
        private Throttle setupControlsThrottle;
        /// <summary>
        /// Owns the binding sources made during rebuilds and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer? components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptioningView"/> class.
        /// </summary>
        /// <param name="model"><see cref="CaptioningViewModel"/>.</param>
        /// <param name="areaType"><see cref="ViewAreaTypes"/>.</param>
        internal CaptioningView(CaptioningViewModel model, ViewAreaTypes areaType)
            : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when a key is pressed in a rich text box.
        /// </summary>
        internal event EventHandler<KeyPressEventArgs> RichTextBoxKeyPress;

        /// <summary>
        /// Gets <see cref="CaptioningViewModel"/>.
        /// </summary>
        internal new CaptioningViewModel Model => base.Model as CaptioningViewModel;

        /// <inheritdoc/>
        internal override void Bind()
        {
            base.Bind();
            modelBindingSource.DataSource = Model;
            // Each Bind call adds another subscription to these events.
            Model.CurrentViewModelContainer!.CollectionChanged += Items_CollectionChanged;
            Model.ApplicationSettings!.BackgroundColorChanged += ApplicationSettings_BackgroundColorChanged;
            Model.ApplicationSettings!.ForegroundColorChanged += ApplicationSettings_ForegroundColorChanged;
            Model.ApplicationSettings!.FrameColorChanged += ApplicationSettings_FrameColorChanged;
            Model.ApplicationSettings!.FontChanged += ApplicationSettings_FontChanged;
        }

        private void ApplicationSettings_FontChanged(object? sender, FontChangedEventArgs e)
        {
            // A null font name or weight in the event falls back to the current setting.
            var fontName = e.FontName ?? Model.ApplicationSettings!.FontName;
            var fontWeight = e.FontWeight ?? Model.ApplicationSettings!.FontWeight;

            foreach (var control in tableLayoutPanel1.Controls.OfType<ExtendedRichTextBox>())
            {
                var oldFont = control.Font;
                control.Font = new Font(fontName!, fontWeight);
                // The new font is assigned before the old one is disposed, so a box never holds a
                // disposed font. The empty-state label is not updated.
                oldFont.Dispose();
            }
        }

        private void ApplicationSettings_FrameColorChanged(object sender, FrameColorChangedEventArgs e)
        {
            tableLayoutPanel1.BackColor = e.FrameColor;
        }

        private void ApplicationSettings_ForegroundColorChanged(object sender, ForegroundColorChangedEventArgs e)
        {
            foreach (var control in tableLayoutPanel1.Controls.OfType<ExtendedRichTextBox>())
            {
                control.ForeColor = e.ForegroundColor;
            }
        }

        private void ApplicationSettings_BackgroundColorChanged(object sender, BackgroundColorChangedEventArgs e)
        {
            foreach (var control in tableLayoutPanel1.Controls.OfType<ExtendedRichTextBox>())
            {
                control.BackColor = e.BackgroundColor;
            }
        }

        internal void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A replace, which each keystroke's area model makes, does not rebuild the grid.
            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Reset)
            {
                // SetupControls routes through the throttle rather than rebuilding directly here.
                SetupControls();
            }
        }

        /// <inheritdoc/>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The base load runs first, and then the grid is built for the current areas.
            SetupControls();
        }

        private void RichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void RichTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking KeyPress handled keeps the typed character from reaching the box.
            e.Handled = true;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container and its binding sources are released only on an explicit dispose.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptioningView));
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.modelBindingSource = new BindingSource(this.components);
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.Black;
            panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // modelBindingSource
            // 
            this.modelBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.Captioning.CaptioningViewModel);
            // 
            // CaptioningView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(panel1);
            this.Name = "CaptioningView";
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
#pragma warning restore SA1600
