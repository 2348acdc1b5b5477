/*
 * Shows the script in play mode as read-only text and highlights how far playback has reached. The
 * constructor binds the text box to the model's ScriptText and subscribes to the script domain
 * object's PropertyChanged. On each change the handler rebuilds the text and works out a character
 * offset from ActiveLineId and StartPosition. It then paints the span from the previous highlight
 * start up to that offset yellow and scrolls to it.
 */
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.Models;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Script.Preview
{
    partial class ScriptPreviewView : ViewBase
    {
        private IContainer components = null;

        /// <summary>
        /// This field stores the Y pixel of the highlight end, which is used for scrolling.
        /// </summary>
        private int cursorPositionInPixels = 0;
        /// <summary>
        /// This field stores the start of the last highlight. The next highlight begins from it, so
        /// earlier lines stay marked.
        /// </summary>
        private int selectionStart = 0;


        internal ScriptPreviewModel Model => base.Model as ScriptPreviewModel;

        internal ScriptPreviewView(ScriptPreviewModel model, ViewAreaTypes areaType)
            : base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            // Dispose skips disposal for a Reusable view, so this view survives being removed from
            // its area.
            this.Reusable = true;
            this.InitializeComponent();

            this.lbInfo.Text = $"Script \"{this.Model.ScriptName}\" is in play mode \r\n by captioner \"{this.Model.CaptionerName}\"";
            // This replaces the design-time type with the live model instance.
            this.scriptTextBindingSource.DataSource = this.Model;
            
            this.Model.DomainModel.PropertyChanged += DomainModel_PropertyChanged;
        }

        private void DomainModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.rtbPreview.Suspend();

            ScriptDomainModel model = sender as ScriptDomainModel;
            this.rtbPreview.SelectionLength = 0;
            // Rewriting the text with itself clears the earlier yellow formatting before a new
            // highlight is painted.
            this.rtbPreview.Text = this.rtbPreview.Text;

            ScriptDomainModel script = ApplicationContext.Instance
                .Model
                .Scripts
                .Items
                .SingleOrDefault(x => x.IsActive == true);

            if (script != null)
            {
                ScriptPreviewModel preview = ScriptPreviewModel.FromCaptionerScriptPlayMode();
                this.rtbPreview.Text = preview.ScriptText;
            }

            this.rtbPreview.ForeColor = Color.Black;

            // Each earlier line adds its length plus 1 for the LF that ScriptPreviewModel appends.
            // For lines "Hi" and "Bye" with ActiveLineId 2 and StartPosition 1, the offset is 2 +
            // 1 + 1 = 4. That points just after the "B" in "Hi\nBye\n".
            if (model.ActiveLineId > 1)
            {
                var lines = model.Lines.Items.Where(x => x.Id < model.ActiveLineId);

                int length = 0;
                foreach (var item in lines)
                {
                    length += 1;
                    length += item.Text.Length;
                }

                length += model.StartPosition;

                int totalLength = rtbPreview.Text.Length;
                // An offset past the end of the text leaves the view unhighlighted and skips the
                // scroll.
                if (totalLength < length)
                {
                    this.rtbPreview.Resume();
                    return;
                }
                string lineActive = this.rtbPreview.Text.Substring(this.selectionStart, length - this.selectionStart);

                this.SetupRTBPreview(lineActive, length, model);
            }
            else
            {
                // On the first line, the highlight is capped at that line's length. For "Hello"
                // with StartPosition 3, "Hel" is highlighted.
                if (model.StartPosition > 0)
                {
                    this.selectionStart = 0;

                    string firstLine = model.Lines.Items[0].Text.Substring(startIndex: this.selectionStart,
                        length: model.StartPosition > model.Lines.Items[0].Text.Length ? model.Lines.Items[0].Text.Length : model.StartPosition);

                    this.SetupRTBPreview(firstLine, model.StartPosition, null);
                }
            }

            this.rtbPreview.Resume();

            // This scroll uses the Y position that SetupRTBPreview last stored.
            CustomScroll.ScrollToTheMiddle(this.rtbPreview.Handle, this.cursorPositionInPixels);
        }

        /// <summary>
        /// Selects the text.Length characters that end at startPosition and remembers where they
        /// begin for the next call. It records the pixel row of startPosition, paints the selection
        /// yellow, and then collapses the caret to the end of the span.
        /// </summary>
        private void SetupRTBPreview(string text, int startPosition, ScriptDomainModel domainModel)
        {
            this.rtbPreview.BackColor = Color.WhiteSmoke;
            this.rtbPreview.SelectionStart = startPosition - text.Length;
            this.selectionStart = this.rtbPreview.SelectionStart;

            this.rtbPreview.SelectionLength = text.Length;

            Point point = this.rtbPreview.GetPositionFromCharIndex(startPosition);
            this.cursorPositionInPixels = point.Y;
            this.rtbPreview.SelectionBackColor = Color.Yellow;
            this.rtbPreview.SelectionStart += text.Length;
            this.rtbPreview.SelectionLength = 0;
        }
    }
}
