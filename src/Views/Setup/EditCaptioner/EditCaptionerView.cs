using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.Setup.EditCaptioner
{
    internal partial class EditCaptionerView : ViewBase
    {
        /// <summary>
        /// Error icons for invalid fields are placed to the right of each control.
        /// </summary>
        internal EditCaptionerView(EditCaptionerModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
            // Mono's BindingSource drops a DataMember given before its parent's DataSource, and Mono
            // fills a combo box only when the box's binding context changes, which adding the view
            // to the window no longer does: the lists are bound here, the status list stands on the
            // captioner's status, and then the view gets its own context.
            mainBindingSource.DataSource = Model;
            statusesBindingSource.DataMember = "Statuses";
            listsBindingSource.DataMember = "ListNames";
            statusesBindingSource.Position = Model.Statuses.IndexOf(Model.Status);
            BindingContext = new BindingContext();
        }
        
        internal override void Bind()
        {
            base.Bind();

            // The data source is set before the combo selections, so the combo boxes already hold
            // the model's lists when their items are chosen.
            mainBindingSource.DataSource = Model;
            cmbLists.SelectedItem = Model.ListName;
            cmbStatuses.SelectedItem = Model.Status;

            // A default captioner cannot be unset or have its status changed here.
            if (Model.IsDefault)
            {
                cbDefaultCaptioner.Enabled = false;
                cmbStatuses.Enabled = false;
            }
            // An offline captioner's status is shown greyed; it can be brought online here, or
            // made default, which brings it online.
            if (Model.Status == OnlineStatusType.Offline)
            {
                cmbStatuses.ForeColor = Color.DimGray;
            }

        }

        private void DialogResultButton_Click(object sender, System.EventArgs e)
        {
            if (!(sender is IButtonControl button)) return;

            DialogSubmitted?.Invoke(this, new DialogResultEventArgs(button.DialogResult));
        }

        internal EditCaptionerModel Model => base.Model as EditCaptionerModel;
        
        internal event EventHandler<DialogResultEventArgs> DialogSubmitted;

        private void CmbLists_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // An empty selection leaves the model's list name unchanged.
            if (string.IsNullOrEmpty(cmbLists.Text))
            {
                return;
            }
            Model.ListName = cmbLists.Text;
            cmbLists.SelectedItem = Model.ListName;
        }

        private void CmbStatuses_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A cleared selection (index -1) is treated as offline.
            if (sender is ComboBox comboBox && comboBox.SelectedIndex < 0)
            {
                Model.Status = OnlineStatusType.Offline;
                return;
            }

            Model.Status = (OnlineStatusType)cmbStatuses.SelectedValue;
            cmbStatuses.SelectedItem = Model.Status;
            // Going offline drops the default flag, since a default captioner has to be online.
            if (((OnlineStatusType)cmbStatuses.SelectedValue) is OnlineStatusType.Offline && Model.IsDefault)
            {
                Model.IsDefault = false;
            }
        }

        /// <summary>
        /// Making an offline captioner the default brings it online and updates the status combo to
        /// match.
        /// </summary>
        private void CbDefaultCaptioner_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!(sender is CheckBox checkBox)) return;

            Model.IsDefault = checkBox.Checked;
            if (checkBox.Checked && Model.Status == OnlineStatusType.Offline)
            {
                Model.Status = OnlineStatusType.Online;
                cmbStatuses.SelectedItem = Model.Status;
            }
        }
    }
}
