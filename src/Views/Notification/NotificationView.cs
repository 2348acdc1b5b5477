/*
 * Shows the clock and the latest notification in the bottom area. One timer rewrites the time
 * every second. Another clears the notification text ten seconds after it is shown. New items
 * added to the domain collection replace the text and restart that countdown.
 */
using System;
using System.Collections.Specialized;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Notification
{
    // BeltaFen.Desktop.EventArgs is a namespace: EventArgs here is the system's.
    using EventArgs = System.EventArgs;

    internal partial class NotificationView : ViewBase
    {
        private System.Windows.Forms.Timer timer = new();

		internal NotificationModel? Model
        {
            get => base.Model as NotificationModel;
        }

        public NotificationView(NotificationModel model, ViewAreaTypes viewAreaType) : base(model, viewAreaType)
		{
            InitializeComponent();

            // lbTime keeps its designer text until the first tick, one second later.
            StartTimer();

            // InitializeComponent does not create hideStatusTimer, so it is created here. It
            // starts enabled, so the label is cleared after ten seconds even if no notification
            // arrived.
            hideStatusTimer = new();
            hideStatusTimer.Enabled = true;
            hideStatusTimer.Interval = 10_000;
            hideStatusTimer.Tick += hideStatusTimer_Tick;

            // This requires CollectionDomainModel to be set, as NotificationModel.FromDomainModel
            // does.
            Model!.CollectionDomainModel!.CollectionChanged += CollectionDomainModel_CollectionChanged;
		}

        private void CollectionDomainModel_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Stopping before starting restarts the countdown, so each new notification stays for
            // a full ten seconds.
            hideStatusTimer.Stop();

            // Only the first new item is shown. The handler expects an event that carries new
            // items, as an add does.
            NotificationDomainModel? notification = e.NewItems![0] as NotificationDomainModel;
            lbNotification.Text = notification!.Notification ?? "";

            hideStatusTimer.Start();
        }

        private void StartTimer()
        {
            timer = new();
            timer.Interval = 1_000;
            timer.Tick += timer_Tick;
            timer.Enabled = true;
        }

        private void hideStatusTimer_Tick(object sender, EventArgs e)
        {
            lbNotification.Text = "";
            hideStatusTimer.Stop();
        }
		private void timer_Tick(object sender, EventArgs e)
		{
			// The time uses 24-hour hours and minutes, so a quarter past two in the afternoon
			// shows 14:15.
			lbTime.Text = DateTime.Now.ToString("HH:mm");
		}
	}
}
