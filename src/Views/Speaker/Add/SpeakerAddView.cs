/*
 * Shows the add-speaker form. Bind points the binding source at the model so the two text boxes
 * edit Name and AudienceName. The color buttons write picked colors to the model by hand. Both
 * action buttons report their DialogResult through DialogSubmitted for the controller to act on.
 */
using System;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Speaker.Add
{
    /// <summary>
    /// User controll view for speaker settings
    /// </summary>
    internal partial class SpeakerAddView : ViewBase
    {
        internal event EventHandler<EventArgs.DialogResultEventArgs> DialogSubmitted;

        /// <summary>
        /// The as-cast yields null if the base model is not a SpeakerAddModel.
        /// </summary>
        internal SpeakerAddModel Model => base.Model as SpeakerAddModel;

        /// <summary>
        /// Instantiates new panel to underlining form area
        /// </summary>
        /// <param name="model">User controll model</param>
        /// <param name="areaType">Enum of underlying dialog form area where this user controll will be placed</param>
        internal SpeakerAddView(SpeakerAddModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();

            // Reading Handle creates the text box's native window if needed, so the message with
            // the hint text can be sent from the constructor.
            Native.User32.SendMessage(defaultTextBox.Handle, 0x1501, 0, "Type default name...");
        }

        internal override void Bind()
        {
            base.Bind();

            // The designer set the source to the model type only. Assigning the instance here
            // makes the bindings read and write this model.
            addSpeakerBindingSource.DataSource = Model;
        }

        /// <summary>
        /// Cancel and create both route here. Their designer DialogResult values, Cancel and OK,
        /// are what the controller receives.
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
        /// Color is not data-bound, so the button and the model are updated together. Cancelling
        /// the dialog leaves both unchanged.
        /// </summary>
        private void ColorButton_Click(object sender, System.EventArgs e)
        {
            if (defaultColorDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            System.Drawing.Color defaultColor = defaultColorDialog.Color;

            colorButton.BackColor = defaultColor;
            Model.Color = defaultColor;
        }

        private void AudienceColorButton_Click(object sender, System.EventArgs e)
        {
            if (audienceColorDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            System.Drawing.Color audienceColor = audienceColorDialog.Color;

            audienceColorButton.BackColor = audienceColor;
            Model.AudienceColor = audienceColor;
        }
    }
}
