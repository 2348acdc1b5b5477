/*
 * Builds list filter entries from a list collection. Name and Value are both the list's name, and
 * an "Any" entry with a null Value comes first.
 */
using BeltaFen.Desktop.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    internal class SetupNavigationListFilterModel
    {
        #region Properties

        public string Name { get; set; }
        public string Value { get; set; }

        #endregion Properties

        /// <summary>
        /// Entries keep the collection's order. For lists X and Y, the result is "- Any -", X, Y.
        /// </summary>
        internal static List<SetupNavigationListFilterModel> FromDomainModel(ListCollectionDomainModel domainModel)
        {
            List<SetupNavigationListFilterModel> viewModels = domainModel.Items
                .Select
                (
                    list => new SetupNavigationListFilterModel()
                    {
                        Name = list.Name,
                        Value = list.Name
                    }
                )
                .ToList();
            // The "Any" text comes from the SetupNavigationView resources, the same source the
            // captioner filter uses.
            ComponentResourceManager languageResources = new ComponentResourceManager(typeof(SetupNavigationView));

            viewModels.Insert(0, new SetupNavigationListFilterModel() { Name = $"- {languageResources.GetString("Any")} -", Value = null });

            return viewModels;
        }
    }
}
