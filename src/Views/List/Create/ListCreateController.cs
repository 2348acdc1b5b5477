/*
 * Shows the list-creation form on a fresh ListCreateModel. On OK with a valid model, it adds a new
 * ListDomainModel with the entered name to the application's list collection. It then raises
 * Closed with the view's args in every case.
 */
using System.Windows.Forms;
using BeltaFen.Desktop.Views.EventArgs;

namespace BeltaFen.Desktop.Views.List.Create
{
    internal class ListCreateController : ControllerBase
    {
        private readonly ListCreateModel Model;


        internal event System.EventHandler<DialogResultEventArgs> Closed;


        public ListCreateController()
        {
            this.Model = new ListCreateModel();
        }


        internal override ViewBase OnViewSetup()
        {
            ListCreateView view = new ListCreateView(this.Model, ViewAreaTypes.Left);
            view.DialogSubmitted += View_DialogSubmitted;
            return view;
        }

        private void View_DialogSubmitted(object sender, DialogResultEventArgs e)
        {
            // Unlike the add-preset controller, an OK on an invalid model still reaches Closed
            // with its OK result, and nothing is added.
            if (e.Data == DialogResult.OK && this.Model.IsValid)
            {
                ApplicationContext.Instance.Model.Lists.Add(new Models.ListDomainModel(this.Model.Name));
            }

            this.Closed?.Invoke(this, e);
        }
    }
}
