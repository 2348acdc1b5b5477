using System.Diagnostics.CodeAnalysis;

using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Captioning
{
    /// <summary>
    /// Captioning view's <see cref="ViewModel"/>.
    /// </summary>
    internal class CaptioningViewModel : ModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CaptioningViewModel"/> class.
        /// </summary>
        public CaptioningViewModel()
        {
            // The container starts empty, which makes the view show its empty message until
            // captioners are added.
            CurrentViewModelContainer = new();
            // All captioning views share the application-wide settings object, so setting events
            // reach every view.
            ApplicationSettings = ApplicationContext.Instance.Model.Settings.ApplicationSettings;
        }

        /// <summary>
        /// Gets or sets <see cref="ObservableDictionary{TKey, TValue}"/> of <see cref="AreaViewModel"/>.
        /// </summary>
        public ObservableDictionary<string, AreaViewModel>? CurrentViewModelContainer { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ApplicationSettingsDomainModel"/>.
        /// </summary>
        public ApplicationSettingsDomainModel ApplicationSettings { get; set; }
    }
}
