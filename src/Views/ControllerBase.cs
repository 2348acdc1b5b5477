/*
 * Lazily creates a controller's view on first access through the OnViewSetup hook. When that view
 * is disposed, the controller disposes itself, so the controller lives only as long as its view.
 */
#nullable disable
using System;
using System.ComponentModel;


namespace BeltaFen.Desktop.Views
{
    internal class ControllerBase : Component
    {
        internal readonly Lazy<ViewBase> _View;

        internal ViewBase View => _View.Value;

        public ControllerBase() => _View = new Lazy<ViewBase>(ViewFactory);

        internal ViewBase ViewFactory()
        {
            ViewBase view = OnViewSetup();
            if (view != null)
            {
                view.Disposed += View_Disposed;
            }
            return view;
        }

        /// <summary>
        /// Subclasses return their view here. The default null leaves View null with nothing
        /// subscribed.
        /// </summary>
        internal virtual ViewBase OnViewSetup() => default;

        private void View_Disposed(object sender, System.EventArgs e) => Dispose();
    }
}
