/*
 * Base user control for views that hold a model and a target area. On load it attaches an
 * ErrorProvider to each BindingSource field, so model validation errors show beside bound
 * controls, and then focuses the first text box. Enter and Escape click the button with the
 * matching dialog result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;


#nullable disable
namespace BeltaFen.Desktop.Views
{
    internal class ViewBase : UserControl
    {
        internal readonly ViewAreaTypes AreaType;
        internal readonly ModelBase Model;
        internal readonly ErrorIconAlignment ErrorIconAlignment;

        internal bool Reusable { get; set; } = false;

        
        /// <summary>
        /// Passes a null model and the Unknown area.
        /// </summary>
        [Obsolete]
        public ViewBase() : this(default, ViewAreaTypes.Unknown) { }        
        
        public ViewBase(ModelBase model, ViewAreaTypes areaType, ErrorIconAlignment errorIconAlignment = ErrorIconAlignment.MiddleRight)
        {
            Model = model;
            AreaType = areaType;
            Padding = new Padding(8);
            ErrorIconAlignment = errorIconAlignment;
        }

        /// <summary>
        /// This needs to be overridden since the ErrorProvider needs a reference
        /// to the backend BindingSource
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Reflects over the instance fields of the runtime view type and keeps every non-null
            // BindingSource whose type has no public Name property.
            var bindings = GetType()
                .GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                .Where(field => typeof(BindingSource).IsAssignableFrom(field.FieldType))
                .Select(field => new { field, component = (BindingSource)field.GetValue(this) })
                .Where(a => a.component != null)
                .Where(a => a.component.GetType().GetProperty("Name") == null)
                .Select(a => a.component);

            foreach(var binding in bindings)
            {
                // Passing the binding's container registers the provider there, so it is disposed
                // along with that container when one exists.
                var errorProvider = new ErrorProvider(binding.Container);
                ((ISupportInitialize)errorProvider).BeginInit();
                errorProvider.ContainerControl = this;
                errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                errorProvider.DataSource = binding;
                ((ISupportInitialize)errorProvider).EndInit();
            }

            // Focus goes to the text box with the lowest TabIndex across all nesting levels. If
            // there is no text box, focus does not change.
            var control = GetControlsOfType<TextBoxBase>(this).OrderBy(control => control.TabIndex).FirstOrDefault();
            control ?.Focus();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key is still passed to base afterwards, so handling it here does not consume it.
            if (keyData == Keys.Return)
            {
                ActivateDialogResultButton(DialogResult.OK, DialogResult.Yes);
            }

            if (keyData == Keys.Escape)
            {
                ActivateDialogResultButton(DialogResult.Cancel, DialogResult.No);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ActivateDialogResultButton(params DialogResult[] results)
        {
            // The first match in depth-first order wins. Enter accepts both OK and Yes, and Escape
            // accepts both Cancel and No.
            var button = GetControlsOfType<IButtonControl>(this).Where(e => results.Contains(e.DialogResult)).FirstOrDefault();
            if (button == default) return;

            button.PerformClick();
        }

        /// <summary>
        /// Pre-order depth-first walk: each control is yielded before its own children.
        /// </summary>
        private IEnumerable<T> GetControlsOfType<T>(Control root)
        {
            foreach (Control control in root.Controls)
            {
                if (control is T)
                    yield return (T)(object)control;

                foreach (T descendant in GetControlsOfType<T>(control))
                    yield return descendant;
            }
        }

        /// <summary>
        /// Hook for subclasses; it does nothing here.
        /// </summary>
        internal virtual void Bind()
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "ViewBase";
            this.ResumeLayout(false);
        }

    }
}
