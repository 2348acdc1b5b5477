/*
 * Shows one speaker's editable name and color. It binds the name through a binding source and
 * fills the numpad hint and color button from the model in Bind. Update, cancel and delete all
 * report their DialogResult through DialogSubmitted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Speaker.Details
{
    /// <summary>
    /// User controll view for speaker settings
    /// </summary>
    internal partial class SpeakerDetailsView : ViewBase
    {
        internal event EventHandler<EventArgs.DialogResultEventArgs> DialogSubmitted;

        internal SpeakerDetailsModel Model => base.Model as SpeakerDetailsModel;

        /// <summary>
        /// Instantiates new panel to underlining form area
        /// </summary>
        /// <param name="model">User controll model</param>
        /// <param name="areaType">Enum of underlying dialog form area where this user controll will be placed</param>
        internal SpeakerDetailsView(SpeakerDetailsModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
            // The hint text is sent only when there is no name to show.
            if (string.IsNullOrEmpty(Model.Name))
            {

                Native.User32.SendMessage(defaultTextBox.Handle, 0x1501, 0, "Type default name...");
            }
        }

        internal override void Bind()
        {
            base.Bind();

            speakerDetailsBindingSource.DataSource = Model;
            // With Ordinal 3 and name Host this reads "Select Host by pressing Numpad 3."; a null
            // Ordinal leaves the number empty.
            lbNumpad.Text = $"Select {Model.Name} by pressing Numpad {Model.DomainModel.Ordinal}.";
            // Color is not bound, so the button shows the model's color here.
            colorButton.BackColor = Model.Color;
        }

        /// <summary>
        /// Delete reports Ignore, cancel reports Cancel and update reports OK, as set in the
        /// designer.
        /// </summary>
        private void dialogResultButton_Click(object sender, System.EventArgs e)
        {
            if (!(sender is IButtonControl button))
            {
                return;
            }
            
            DialogSubmitted?.Invoke(this, new EventArgs.DialogResultEventArgs(button.DialogResult));
        }

        /// <summary>
        /// A picked color goes to both the button and the model. Cancelling the dialog keeps the
        /// previous color.
        /// </summary>
        private void ColorButton_Click(object sender, System.EventArgs e)
        {
            if (defaultColorDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            Color defaultColor = defaultColorDialog.Color;

            colorButton.BackColor = defaultColor;
            Model.Color = defaultColor;
        }
    }
}
