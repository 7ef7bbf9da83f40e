/*
 * A named root node for a two-level tree. The non-generic class holds only the name, and the
 * generic one adds an observable collection of typed child nodes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using TinyHelpers.Extensions;

namespace TelroVo.Core.Mobile.Abstractions.Models.Common
{
    public class RootTreeViewItemBase : ListItemBase
    {
        public string RootName { get; set; }
    }

    public class RootTreeViewItemBase<T> : RootTreeViewItemBase where T : ListItemBase, new()
    {
        public ObservableCollection<T> Nodes { get; set; } = new ObservableCollection<T>();

        public RootTreeViewItemBase()
        {

        }

        public RootTreeViewItemBase(string rootname)
        {
            RootName = rootname;
        }

        public RootTreeViewItemBase(string rootname, System.Collections.Generic.IEnumerable<T> nodes)
        {
            RootName = rootname;
            // Only the first node is flagged; no node gets IsLastItem here.
            if (nodes != null && nodes.Any())
                nodes.First().IsFirstItem = true;

            // Nodes are appended to the collection created by the initializer; the same item
            // objects are shared with the caller's sequence.
            nodes.ForEach(it => Nodes.Add(it));
        }
    }
}
