/*
 * Sets up the left-hand speaker list view and routes its events. Checkbox changes go straight to
 * the session. Create and show requests go to this controller's own subscribers when there are
 * any; otherwise the controller navigates to the add or details controller itself. It also listens
 * to the static speaker-list reset event to reactivate the navigation controller, and drops that
 * subscription whenever it navigates away or is disposed.
 */
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Speaker.Add;
using BeltaFen.Desktop.Views.Speaker.Details;
using System;
using System.ComponentModel;

namespace BeltaFen.Desktop.Views.Speaker.Navigation
{
    internal class SpeakerNavigationController : ControllerBase
    {
        internal event EventHandler<ControllerActionEventArgs> CreateSpeakerActivated;
        internal event EventHandler<ObjectIdentifierEventArgs> ShowSpeakerActivated;

        /// <summary>
        /// Built once from the session's speakers, in the constructor.
        /// </summary>
        private SpeakerNavigationModel Model;
        private System.ComponentModel.IContainer components = null;

        public SpeakerNavigationController()
        {
            this.Model = SpeakerNavigationModel.FromDomainModel();
        }

        internal override ViewBase OnViewSetup()
        {
            // Removing the handler before adding it keeps this instance to a single subscription
            // on the static event, even if view setup runs more than once.
            SpeakerListResetEventArgs.OnSpeakerListResetEvent -= SpeakerListResetEventArgs_OnSpeakerListResetEvent;

            var view = new SpeakerNavigationView(this.Model, ViewAreaTypes.Left);

            view.CreateSpeakerActivated += View_CreateSpeakerActivated;
            view.ShowSpeakerActivated += View_ShowSpeakerActivated;

            view.ShowSpeakerNameCheckboxChanged += View_ShowSpeakerNameCheckboxChanged;
            view.ShowSpeakerNameForCaptionersCheckboxChanged += View_ShowSpeakerNameForCaptionersCheckboxChanged;
            view.ShowForegroundColorCheckboxChanged += View_ShowForegroundColorCheckboxChanged;

            SpeakerListResetEventArgs.OnSpeakerListResetEvent += SpeakerListResetEventArgs_OnSpeakerListResetEvent;

            return view;
        }

        private void View_ShowSpeakerNameForCaptionersCheckboxChanged(object sender, CheckboxCheckedChangedEventArgs e)
        {
            ApplicationContext.Instance.MainController.Session.ShowSpeakerNameForCaptionersCheckedStateChanged(e.CheckedState);
        }

        /// <summary>
        /// The handler unsubscribes before reactivating navigation, so one reset causes at most one
        /// activation from this instance.
        /// </summary>
        private void SpeakerListResetEventArgs_OnSpeakerListResetEvent(object sender, System.EventArgs e)
        {
            if (this.Model != null)
            {
                SpeakerListResetEventArgs.OnSpeakerListResetEvent -= SpeakerListResetEventArgs_OnSpeakerListResetEvent;
                ApplicationContext.Instance.MainController.Navigator.ActivateController<SpeakerNavigationController>();
            }
        }

        private void View_ShowForegroundColorCheckboxChanged(object sender, CheckboxCheckedChangedEventArgs e)
        {
            ApplicationContext.Instance.MainController.Session.ShowForegroundColorCheckboxChanged(e.CheckedState);
        }

        private void View_CreateSpeakerActivated(Object sender, ControllerActionEventArgs e)
        {
            // With no outside subscriber, the controller first leaves the reset event so a later
            // reset does not reopen the navigation, and then opens the add screen itself.
            if (this.CreateSpeakerActivated is null)
            {
                SpeakerListResetEventArgs.OnSpeakerListResetEvent -= SpeakerListResetEventArgs_OnSpeakerListResetEvent;
                ApplicationContext.Instance.MainController.Navigator.ActivateController<SpeakerAddController>();
            }
            else
            {
                this.CreateSpeakerActivated?.Invoke(this, e);
            }
        }
        private void View_ShowSpeakerActivated(Object sender, ObjectIdentifierEventArgs e)
        {
            // Outside subscribers take precedence here too; otherwise the details controller opens
            // with the identifier carried by the event.
            if (this.ShowSpeakerActivated is null)
            {
                SpeakerListResetEventArgs.OnSpeakerListResetEvent -= SpeakerListResetEventArgs_OnSpeakerListResetEvent;
                ApplicationContext.Instance.MainController.Navigator.ActivateController<SpeakerDetailsController>(e.Data);
            }
            else
            {
                this.ShowSpeakerActivated?.Invoke(this, e);
            }
        }

        private void View_ShowSpeakerNameCheckboxChanged(object sender, CheckboxCheckedChangedEventArgs e)
        {
            ApplicationContext.Instance.MainController.Session.ShowSpeakerNameCheckedStateChanged(e.CheckedState);
        }

        /// <summary>
        /// A disposed controller leaves the static reset event, so a speaker created while another
        /// screen is shown does not bring the navigation back.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            SpeakerListResetEventArgs.OnSpeakerListResetEvent -= SpeakerListResetEventArgs_OnSpeakerListResetEvent;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
