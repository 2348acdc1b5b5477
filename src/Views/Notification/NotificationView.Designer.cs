using System.ComponentModel;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Notification
{
    partial class NotificationView
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer hideStatusTimer;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.Label lbNotification;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationView));
            bottomPanel = new System.Windows.Forms.Panel();
            lbTime = new System.Windows.Forms.Label();
            lbNotification = new System.Windows.Forms.Label();
            bottomPanel.SuspendLayout();
            SuspendLayout();
            // 
            // bottomPanel
            // 
            bottomPanel.Controls.Add(lbTime);
            bottomPanel.Controls.Add(lbNotification);
            resources.ApplyResources(bottomPanel, "bottomPanel");
            bottomPanel.Name = "bottomPanel";
            // 
            // lbTime
            // 
            resources.ApplyResources(lbTime, "lbTime");
            lbTime.Name = "lbTime";
            // 
            // lbNotification
            // 
            resources.ApplyResources(lbNotification, "lbNotification");
            lbNotification.Name = "lbNotification";
            // 
            // NotificationView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(bottomPanel);
            Name = "NotificationView";
            bottomPanel.ResumeLayout(false);
            bottomPanel.PerformLayout();
            ResumeLayout(false);
        }
	}
}
