using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.File
{
    /// <summary>
    /// A user control for the file output.
    /// </summary>
    internal class FileView : ViewBase
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileView"/> class.
        /// </summary>
        public FileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base handles the remaining cleanup,
            // and a null container is skipped.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileView));
            this.SuspendLayout();
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FileView";
            this.ResumeLayout(false);

        }
    }
}
