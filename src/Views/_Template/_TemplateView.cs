/*
 * Template view that narrows the base Model to its template model type and owns a components
 * container that is disposed with the view.
 */
using System.ComponentModel;
using System.Windows.Forms;

#nullable disable
namespace BeltaFen.Desktop.Views._Template
{
    internal class _TemplateView : ViewBase
    {
        /// <summary>
        /// Returns null if the base model is not a _TemplateModel.
        /// </summary>
        internal new _TemplateModel Model => base.Model as _TemplateModel;

        private System.ComponentModel.IContainer components = null;

        internal _TemplateView(_TemplateModel model, ViewAreaTypes areaType) : base(model, areaType) => InitializeComponent();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;

        }
    }
}
