using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Category.Main.EventArgs
{
    /// <summary>
    /// Provides data for <see cref="OverrideModel"/> events.
    /// </summary>
    internal class OverrideModelEventArgs : TypedEventArgs<OverrideModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OverrideModelEventArgs"/> class.
        /// </summary>
        /// <param name="model"><see cref="OverrideModel"/>.</param>
        internal OverrideModelEventArgs(OverrideModel model)
            : base(model)
        {
        }
    }
}
