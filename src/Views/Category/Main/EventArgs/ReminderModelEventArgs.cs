using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Category.Main.EventArgs
{
    /// <summary>
    /// Provides data for <see cref="ReminderModel"/> events.
    /// </summary>
    internal class ReminderModelEventArgs : TypedEventArgs<ReminderModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReminderModelEventArgs"/> class.
        /// </summary>
        /// <param name="model"><see cref="ReminderModel"/>.</param>
        internal ReminderModelEventArgs(ReminderModel model)
            : base(model)
        {
        }
    }
}
