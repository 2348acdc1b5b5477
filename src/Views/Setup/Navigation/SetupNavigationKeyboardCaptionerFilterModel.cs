/*
 * Builds the entries of a captioner filter list from a captioner collection. Each entry's Name and
 * Value are both the captioner's name. Two fixed entries go in front: "Any" and "Unused", with
 * their texts taken from the SetupNavigationView resources.
 */
using BeltaFen.Desktop.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    internal class SetupNavigationKeyboardCaptionerFilterModel
    {
        #region Properties

        public string Name { get; set; }
        public string Value { get; set; }

        #endregion Properties

        /// <summary>
        /// Captioners keep the order they have in domainModel.Items, with nothing sorted. For
        /// captioners A and B, the result is "- Any -", "Unused", A, B.
        /// </summary>
        internal static List<SetupNavigationKeyboardCaptionerFilterModel> FromDomainModel(CaptionerCollectionDomainModel domainModel)
        {
            List<SetupNavigationKeyboardCaptionerFilterModel> viewModels = domainModel.Items
                .Select
                (
                    captioner => new SetupNavigationKeyboardCaptionerFilterModel()
                    {
                        Name = captioner.Name,
                        Value = captioner.Name
                    }
                )
                .ToList();

            ComponentResourceManager languageResources = new ComponentResourceManager(typeof(SetupNavigationView));

            // The "Any" entry has a null Value, so it can stand for no filter. Its text is wrapped
            // in dashes to set it apart from real captioner names.
            viewModels.Insert(0, new SetupNavigationKeyboardCaptionerFilterModel() { Name = $"- {languageResources.GetString("Any")} -", Value = null });
            // Unlike "Any", the "Unused" entry carries the localized text as its Value.
            viewModels.Insert(1, new SetupNavigationKeyboardCaptionerFilterModel() { Name = languageResources.GetString("Unused"), Value = languageResources.GetString("Unused") });

            return viewModels;
        }
    }
}
