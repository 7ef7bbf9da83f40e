/*
 * A selectable list item with an id, description, full flag and offset index, where only
 * IsSelected raises change notifications.
 */
namespace TelroVo.Core.Mobile.Abstractions.Models.Common
{
    public class ItemAcceleratorBase : ListItemBase
    {
        private bool isSelected;

        public int Id { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }

        public int AvailableIndex { get; set; }

        public string Description { get; set; }

        public bool IsFull { get; set; }

        public ItemAcceleratorBase()
        {
        }

        public ItemAcceleratorBase(int id, string description, bool isfull = false)
        {
            Id = id;
            Description = description;
            IsFull = isfull;
        }

        public ItemAcceleratorBase(int id, int selectedindex)
        {
            Id = id;
            // The offset from the selected index, for example id 7 with selectedindex 3 gives 4;
            // ids below the selection give negative values.
            AvailableIndex = id - selectedindex;
        }
    }
}
