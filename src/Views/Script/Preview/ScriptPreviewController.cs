/*
 * Builds the right-hand preview of the script currently in play mode. The constructor loads the
 * model, so creating the controller throws when no script is active or its captioner is missing.
 */
using System;
using System.Windows.Forms;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.Script.Preview
{
    internal class ScriptPreviewController : ControllerBase
    {
        internal event EventHandler<ControllerActionEventArgs> CreateScriptActivated;
        internal event EventHandler<ObjectIdentifierEventArgs> ScriptActivated;

        private ScriptPreviewModel Model;
        public ScriptPreviewController()
        {
            this.Model = ScriptPreviewModel.FromCaptionerScriptPlayMode();
        }

        internal override ViewBase OnViewSetup()
        {
            ScriptPreviewView view;
            view = new ScriptPreviewView(model: this.Model, ViewAreaTypes.Right);

            return view;
        }
    }
}
