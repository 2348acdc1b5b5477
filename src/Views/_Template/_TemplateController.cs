/*
 * Template controller that builds its view over a fresh model and places it in the left area.
 */
#nullable disable
namespace BeltaFen.Desktop.Views._Template
{
    internal class _TemplateController : ControllerBase
    {
        internal override ViewBase OnViewSetup()
        {
            var model = new _TemplateModel();

            var view = new _TemplateView(model, ViewAreaTypes.Left);

            return view;
        }
    }
}
