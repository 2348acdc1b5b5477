using System;
using System.Windows.Forms;

using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.Speaker.Navigation
{
    /// <summary>
    /// Side panel listing the speakers that have an ordinal, with a button to add a speaker and
    /// the three session check boxes for speaker names and colours.
    /// </summary>
    internal partial class SpeakerNavigationView : ViewBase
    {
        #region Properties
        internal new SpeakerNavigationModel Model => base.Model as SpeakerNavigationModel;
        #endregion

        #region Constructor
        public SpeakerNavigationView(SpeakerNavigationModel model, ViewAreaTypes areaType)
            : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();

            // The boxes start from the session's values. The controller subscribes only after
            // construction, so these assignments raise nothing.
            var session = ApplicationContext.Instance.Session;
            cbShowSpeakerName.Checked = session.ShowSpeakerName;
            cbShowSpeakerNameForCaptioners.Checked = session.ShowSpeakerNameForCaptioners;
            cbShowForegroundColor.Checked = session.ShowForegroundColor;

            speakerButtonList.ItemActivated += SpeakerButtonList_ItemActivated;
        }
        #endregion

        #region Events
        internal event EventHandler<ControllerActionEventArgs> CreateSpeakerActivated;
        internal event EventHandler<ObjectIdentifierEventArgs> ShowSpeakerActivated;
        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowSpeakerNameCheckboxChanged;
        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowSpeakerNameForCaptionersCheckboxChanged;
        internal event EventHandler<CheckboxCheckedChangedEventArgs> ShowForegroundColorCheckboxChanged;
        #endregion

        #region Methods
        internal override void Bind()
        {
            base.Bind();

            modelBindingSource.DataSource = Model;
            // The items are given directly: Mono's BindingSource does not follow a member of a
            // parent BindingSource.
            itemsBindingSource.DataSource = Model.Items;
        }
        #endregion

        #region Helpers
        private void SpeakerButtonList_ItemActivated(object sender, ButtonListItemClickEventArgs e)
        {
            // The button text is the speaker name and is used as its identifier.
            ShowSpeakerActivated?.Invoke(this, new ObjectIdentifierEventArgs(e.Data.Text));
        }

        private void BtnCreateSpeaker_Click(object sender, System.EventArgs e)
        {
            CreateSpeakerActivated?.Invoke(this, new ControllerActionEventArgs());
        }

        private void CbShowSpeakerName_CheckedChanged(object sender, System.EventArgs e)
        {
            ShowSpeakerNameCheckboxChanged?.Invoke(this, new CheckboxCheckedChangedEventArgs(cbShowSpeakerName.Checked));
        }

        private void CbShowSpeakerNameForCaptioners_CheckedChanged(object sender, System.EventArgs e)
        {
            ShowSpeakerNameForCaptionersCheckboxChanged?.Invoke(this, new CheckboxCheckedChangedEventArgs(cbShowSpeakerNameForCaptioners.Checked));
        }

        private void CbShowForegroundColor_CheckedChanged(object sender, System.EventArgs e)
        {
            ShowForegroundColorCheckboxChanged?.Invoke(this, new CheckboxCheckedChangedEventArgs(cbShowForegroundColor.Checked));
        }
        #endregion
    }
}
