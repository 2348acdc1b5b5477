/*
 * Converts a captioner collection into selectable captioner entries that carry the captioner's Id
 * along with its name. A fixed "Unused" entry comes first.
 */
using BeltaFen.Desktop.Models;
using System.Collections.Generic;
using System.Linq;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    internal class SetupNavigationKeyboardCaptionerModel
    {
        #region Properties

        public int CaptionerId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        #endregion Properties

        /// <summary>
        /// Items keep their collection order. For captioners with Ids 3 and 7, the list is Unused
        /// (Id 0), then 3, then 7.
        /// </summary>
        internal static List<SetupNavigationKeyboardCaptionerModel> FromDomainModel(CaptionerCollectionDomainModel domainModel)
        {
            List<SetupNavigationKeyboardCaptionerModel> viewModels = domainModel.Items
                .Select
                (
                    captioner => new SetupNavigationKeyboardCaptionerModel()
                    {
                        CaptionerId = captioner.Id,
                        Name = captioner.Name,
                        Value = captioner.Name
                    }
                )
                .ToList();

            // The "Unused" entry uses CaptionerId 0 and a null Value. Its text is a literal and is
            // not looked up in the resources.
            viewModels.Insert(0, new SetupNavigationKeyboardCaptionerModel() { CaptionerId = 0, Name = "Unused", Value = null });

            return viewModels;
        }
    }
}
