using BeltaFen.Desktop.Models;
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace BeltaFen.Desktop.Views.Setup.EditCaptioner
{
    /// <summary>
    /// Provides an interface between the View and the domain model.
    /// </summary>
    internal class EditCaptionerListModel
    {
        public string Name { get; set; }

        /// <summary>
        /// Returns all list names, with "- None -" at index 0. Real names therefore start at index
        /// 1, and with no lists only the placeholder remains.
        /// </summary>
        internal static List<string> GetListNameFromDomainModel()
        {
            var list = ApplicationContext.Instance.Model.Lists.Items.Select(x => x.Name).ToList();
            list.Insert(0, "- None -");
            return list;
        }
    }
}
