using BeltaFen.Desktop.Extensions;
using BeltaFen.Desktop.Models;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BeltaFen.Desktop.Views.Captioning
{
    /// <summary>
    /// Represents a container for captions for replay.
    /// </summary>
    internal class ReplayContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplayContainer"/> class.
        /// </summary>
        public ReplayContainer()
        {
            ReplayModelDomain = new ObservableDictionary<Tuple<int, int>, ReplayModel>();
            PreviousReplayModelDomain = new Dictionary<Tuple<int, int>, ReplayModel>();
            // Each consumer has its own dictionary, so clearing the domain copy after it is
            // forwarded does not affect the others.
            ReplayModelBluetooth = new Dictionary<Tuple<int, int>, ReplayModel>();
            PreviousReplayModelBluetooth = new Dictionary<Tuple<int, int>, ReplayModel>();
            ReplayModelSave = new Dictionary<Tuple<int, int>, ReplayModel>();
            PreviousReplayModelSave = new Dictionary<Tuple<int, int>, ReplayModel>();
            // Every change, including Clear, triggers a forward; an empty container stops the
            // Clear inside it from sending anything again.
            ReplayModelDomain.CollectionChanged += (sender, e) => UpdateDomainModel();
        }

        /// <summary>
        /// Gets or sets captured <see cref="ReplayModel"/> and uses <see cref="Tuple{T1, T2}.Item1"/> as LineId and <see cref="Tuple{T1, T2}.Item2"/> as AreaId.
        /// </summary>
        public ObservableDictionary<Tuple<int, int>, ReplayModel> ReplayModelDomain { get; set; }

        /// <summary>
        /// Gets or sets a comparison basis.
        /// </summary>
        public Dictionary<Tuple<int, int>, ReplayModel> PreviousReplayModelDomain { get; set; }

        /// <summary>
        /// Gets or sets a lookup dictionary.
        /// </summary>
        public Dictionary<Tuple<int, int>, ReplayModel> ReplayModelBluetooth { get; set; }

        /// <summary>
        /// Gets or sets a comparison basis.
        /// </summary>
        public Dictionary<Tuple<int, int>, ReplayModel> PreviousReplayModelBluetooth { get; set; }

        /// <summary>
        /// Gets or sets a comparison basis.
        /// </summary>
        public Dictionary<Tuple<int, int>, ReplayModel> ReplayModelSave { get; set; }

        /// <summary>
        /// Gets or sets a comparison basis.
        /// </summary>
        public Dictionary<Tuple<int, int>, ReplayModel> PreviousReplayModelSave { get; set; }

        /// <summary>
        /// Updates all dictionaries.
        /// </summary>
        /// <param name="key"><see cref="Tuple{T1, T2}"/> where T1 is LineId and T2 is AreaId.</param>
        /// <param name="value"><see cref="ReplayModel"/>.</param>
        internal void CreateNewOrUpdateExisting(Tuple<int, int> key, ReplayModel value)
        {
            // The same entry goes to all three dictionaries. The domain write is observable and at
            // once triggers the forward to the session.
            ReplayModelDomain.CreateNewOrUpdateExisting(key, value);
            ReplayModelBluetooth.CreateNewOrUpdateExisting(key, value);
            ReplayModelSave.CreateNewOrUpdateExisting(key, value);
        }

        /// <summary>
        /// Clears the container.
        /// </summary>
        internal void ClearAll()
        {
            ReplayModelDomain.Clear();
            ReplayModelBluetooth.Clear();
            ReplayModelSave.Clear();
        }

        private void UpdateDomainModel()
        {
            // Contents identical to the last forwarded snapshot are skipped, so the same captions
            // are not added to the session twice in a row.
            if (!ReplayModelDomain.Any()) return;
            if (!ReplayModelDomain.DictionaryEquals(PreviousReplayModelDomain))
            {
                foreach (var capturedCaption in ReplayModelDomain)
                {
                    var domain = new ReplayDomainModel()
                    {
                        ChangeTimestamp = capturedCaption.Value.ChangeTimeStamp,
                        CaptionerId = capturedCaption.Value.CaptionerId,
                        AreaId = capturedCaption.Value.AreaId,
                        LineId = capturedCaption.Value.LineId,
                        SpeakerId = capturedCaption.Value.SpeakerId,
                        Start = capturedCaption.Value.Start,
                        Text = capturedCaption.Value.Text,
                        IsDeleted = capturedCaption.Value.IsDeleted,
                    };

                    // Each pass appends new items and never replaces older ones, so an updated
                    // line is added again as a further item.
                    ApplicationContext.Instance.MainController.Session!.SessionLocal!.Items!.Add(domain);
                }
            }

            // The snapshot is a copy taken before clearing. Clearing then raises a change with an
            // empty dictionary, which returns at once and keeps the snapshot.
            PreviousReplayModelDomain = new Dictionary<Tuple<int, int>, ReplayModel>(ReplayModelDomain);
            ReplayModelDomain.Clear();
        }
    }
}
