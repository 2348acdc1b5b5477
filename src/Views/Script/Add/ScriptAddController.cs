/*
 * Shows the add-script dialog in the left area. When the dialog is submitted with OK and a valid
 * model, a new script with the next id, the entered name and an empty shortcode is appended to the
 * shared script collection. Closed is raised for every submission, including cancel and an invalid
 * OK, so the caller decides what happens next.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Script.Add
{
    class ScriptAddController : ControllerBase
    {
        private readonly ScriptAddModel Model;
        internal event EventHandler<DialogResultEventArgs>? Closed;

        public ScriptAddController() : base()
        {
            Model = ScriptAddModel.FromDomainModel();
        }

        internal override ViewBase OnViewSetup()
        {
            ScriptAddView view = new(Model, ViewAreaTypes.Left);

            view.DialogSubmitted += View_DialogSubmitted;

            return view;
        }

        private void View_DialogSubmitted(object? sender, DialogResultEventArgs e)
        {
            // Both conditions must hold. Cancel, or OK with an invalid name, adds nothing.
            if (e.Data == DialogResult.OK && Model.IsValid == true)
            {
                // Ordering by Id means LastOrDefault returns the script with the highest id, or
                // null when there are no scripts.
                ScriptDomainModel? lastScript = Model.CollectionDomainModel.Items.OrderBy(x => x.Id).LastOrDefault();

                ScriptCollectionDomainModel collection = Model.CollectionDomainModel;
                // The new Id is the highest Id plus one, so ids 1, 5, 2 give 6; an empty
                // collection starts at 1.
                ScriptDomainModel script = lastScript is not null
                    ? new ScriptDomainModel
                    {
                        Id = lastScript.Id + 1,
                        Name = Model.Name,
                        Shortcode = string.Empty
                    }
                    : new ScriptDomainModel
                    {
                        Id = 1,
                        Name = Model.Name,
                        Shortcode = string.Empty
                    };

                collection.Add(script);

            }

            // This is raised outside the if, so it fires whether or not a script was added.
            Closed?.Invoke(this, e);
        }
    }
}
