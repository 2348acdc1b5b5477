using System.Collections.Generic;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Extensions
{
    public static class PropertyGridExtension
    {
        /// <summary>
        /// Finds the root by climbing from the selected item. The grid must have a selected item,
        /// or start.Parent throws. The walk is lazy, so nothing runs until the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<GridItem> EnumerateAllItems(this PropertyGrid grid)
        {
            if (grid == null)
                yield break;
            var start = grid.SelectedGridItem;
            while (start.Parent != null)
                start = start.Parent;
            foreach (var item in EnumerateAllItems(start))
                yield return item;
        }

        /// <summary>
        /// Depth-first and pre-order: an item is yielded before its children, and the children come
        /// in grid order. For example, a root with children A and B, where A has child A1, yields
        /// root, A, A1, B.
        /// </summary>
        public static IEnumerable<GridItem> EnumerateAllItems(this GridItem item)
        {
            if (item == null)
                yield break;
            yield return item;
            foreach (GridItem child in item.GridItems)
                foreach (GridItem gc in EnumerateAllItems(child))
                    yield return gc;
        }
    }
}
