/*
 * Base for list items that carries first and last position flags, each raising a change
 * notification through SetProperty when its value changes.
 */
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Core.Mobile.Abstractions.Models.Common
{
    public class ListItemBase : WKModelBase
    {
        private bool isFirstItem;
        private bool isLastItem;

        public bool IsFirstItem
        {
            get => isFirstItem;
            set => SetProperty(ref isFirstItem, value);
        }

        public bool IsLastItem
        {
            get => isLastItem;
            set => SetProperty(ref isLastItem, value);
        }
    }
}
