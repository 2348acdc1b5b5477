/*
 * Connects the left-hand script list view to the application's shared script collection. The
 * constructor takes a name-sorted snapshot of the scripts, and OnViewSetup builds the view from
 * that snapshot and wires the view's events. The view's add and remove events change
 * ApplicationContext.Instance.Model.Scripts directly, and its create request is passed straight
 * on. Activation opens a script for editing unless it is playing or being previewed.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Script.Navigation.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Script.Navigation
{
    internal class ScriptNavigationController : ControllerBase
    {
        internal event EventHandler<ControllerActionEventArgs> CreateScriptActivated;
        internal event EventHandler<ObjectNumberEventArgs> ScriptActivated;

        private ScriptNavigationModel Model;
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(ScriptNavigationView));

        public ScriptNavigationController()
        {
            // The list is read once, when the controller is built, and every view that OnViewSetup
            // creates shares this same model.
            this.Model = ScriptNavigationModel.FromDomainModel();
        }

        internal override ViewBase OnViewSetup()
        {
            ScriptNavigationView view;
            view = new ScriptNavigationView(model: this.Model, ViewAreaTypes.Left);
            view.CreateScriptActivated += this.View_CreateScriptActivated;
            view.ScriptActivated += this.View_ScriptActivated;

            view.ScriptModelAdd += this.View_ScriptModelAdd;
            view.ScriptModelRemove += this.View_ScriptModelRemove;

            return view;
        }

        private void View_ScriptModelRemove(object sender, ScriptDomainModelEventArgs e)
        {
            ApplicationContext.Instance.Model.Scripts.Items.Remove(e.Data);
        }

        private void View_ScriptModelAdd(object sender, ScriptDomainModelEventArgs e)
        {
            ApplicationContext.Instance.Model.Scripts.Add(e.Data);
        }

        private void View_ScriptActivated(object sender, ObjectNumberEventArgs e)
        {
            ScriptDomainModel model = ApplicationContext.Instance.Model.Scripts.Items.SingleOrDefault(x => x.Id == e.Data);

            // A script that is active or in preview mode cannot be opened for editing. The user
            // sees a localized warning, built from two resource strings placed around the script
            // name, and no event is raised.
            if (model.IsActive == true || model.IsInPreviewMode == true)
            {
                MessageBoxManager.Register();
                MessageBox.Show(this.rm.GetString("ScriptMessage1") + model.Name + this.rm.GetString("ScriptMessage2"), this.rm.GetString("Warning"),
                    buttons: MessageBoxButtons.OK);
                MessageBoxManager.Unregister();
            }
            else
            {
                // The edit flag is set and saved before ScriptActivated fires, so handlers already
                // see the script stored as being edited.
                model.IsInEditStatus = true;
                ApplicationContext.Instance.Model.Save();
                this.ScriptActivated?.Invoke(this, e);
            }
        }

        private void View_CreateScriptActivated(object sender, ControllerActionEventArgs e)
        {
            this.CreateScriptActivated?.Invoke(this, e);
        }
    }
}
