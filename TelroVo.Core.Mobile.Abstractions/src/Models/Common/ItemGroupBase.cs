/*
 * An observable collection of list items with a group name. On construction it sets the position
 * flags on its first and last items, so a grouped list can style its edges.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TelroVo.Core.Mobile.Abstractions.Models.Common
{
    public class ItemGroupBase<T> : ObservableCollection<T> where T : ListItemBase
    {
        public string GroupName { get; private set; }

        public ItemGroupBase()
        {
        }

        public ItemGroupBase(string groupName, IEnumerable<T> items, bool setFirstItem = true, bool setLastItem = true) : base(items)
        {
            // Empty groups are left alone, and a single item only gets IsFirstItem. The flags are
            // written onto the items passed in, and false is written explicitly when a flag is
            // turned off.
            if (Count > 0)
            {
                if (Count == 1)
                {
                    this[0].IsFirstItem = setFirstItem;
                }
                else
                {
                    this[0].IsFirstItem = setFirstItem;
                    this[Count - 1].IsLastItem = setLastItem;
                }
            }
            GroupName = groupName;
        }
    }
}
