/*
 * Holds what the preview shows for the script in play mode: its name, the playing captioner's
 * name, the joined text of its lines, and the script's domain object. FromCaptionerScriptPlayMode
 * fills it from ApplicationContext.Instance.Model. The view watches DomainModel for changes to
 * move its highlight. String setters skip values that match ordinally, and DomainModel skips
 * values equal by object.Equals. Any other value is stored and announced through
 * OnPropertyChanged.
 */
using BeltaFen.Desktop.Models;
using System;
using System.Linq;

namespace BeltaFen.Desktop.Views.Script.Preview
{
    internal class ScriptPreviewModel : ModelBase
    {
        private string scriptNameField;
        private string captionerNameField;
        private string scriptTextField;
        private ScriptDomainModel domainModelField;

        public string ScriptName
        {
            get
            {
                return this.scriptNameField;
            }
            set
            {
                if ((string.Equals(this.scriptNameField, value, System.StringComparison.Ordinal)))
                {
                    return;
                }
                object old = this.ScriptName;
                this.scriptNameField = value;
                this.OnPropertyChanged(nameof(ScriptName), old, ScriptName);
            }
        }

        public string CaptionerName
        {
            get
            {
                return this.captionerNameField;
            }
            set
            {
                if ((string.Equals(this.captionerNameField, value, System.StringComparison.Ordinal)))
                {
                    return;
                }
                object old = this.CaptionerName;
                this.captionerNameField = value;
                this.OnPropertyChanged(nameof(CaptionerName), old, CaptionerName);
            }
        }

        public string ScriptText
        {
            get
            {
                return this.scriptTextField;
            }
            set
            {
                if ((string.Equals(this.scriptTextField, value, System.StringComparison.Ordinal)))
                {
                    return;
                }
                object old = this.ScriptText;
                this.scriptTextField = value;
                this.OnPropertyChanged(nameof(ScriptText), old, ScriptText);
            }
        }

        public ScriptDomainModel DomainModel
        {
            get
            {
                return this.domainModelField;
            }
            set
            {
                if ((object.Equals(this.domainModelField, value)))
                {
                    return;
                }
                ScriptDomainModel old = this.DomainModel;
                this.domainModelField = value;
                this.OnPropertyChanged(nameof(DomainModel), old, DomainModel);
            }
        }

        internal static ScriptPreviewModel FromCaptionerScriptPlayMode()
        {
            // SingleOrDefault expects at most one active script; with two or more it throws
            // InvalidOperationException.
            ScriptDomainModel script = ApplicationContext.Instance
                .Model
                .Scripts
                .Items
                .SingleOrDefault(x => x.IsActive == true);

            // With no active script there is nothing to preview, and the method throws
            // ArgumentNullException.
            if (script == null)
            {
                throw new ArgumentNullException();
            }

            // The captioner is found through the script's PlayingByCaptionerId. If none matches,
            // the method throws the same exception.
            CaptionerDomainModel captioner = ApplicationContext.Instance
                .Model
                .Captioners
                .Items
                .SingleOrDefault(x => x.Id == script.PlayingByCaptionerId);

            if (captioner == null)
            {
                throw new ArgumentNullException();
            }

            // ScriptText starts as null. In C#, concatenating null with a string yields the
            // string, so the first += below gives the first line with no leading text.
            ScriptPreviewModel model = new ScriptPreviewModel
            {
                ScriptName = script.Name,
                CaptionerName = captioner.Name
            };

            // Lines are joined in Id order, each followed by LF. For example, lines "Hi" and
            // "Bye" give "Hi\nBye\n". Each += raises PropertyChanged for ScriptText.
            script.Lines.Items.OrderBy(x=>x.Id).ToList().ForEach(line => model.ScriptText += line.Text + "\n");
            // DomainModel is set last, after the text is complete.
            model.DomainModel = script;

            return model;
        }
    }
}
