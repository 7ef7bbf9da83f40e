/*
 * Maps Syncfusion tree nodes to templates by depth: level 0 and level 1 each have their own
 * template, and every node at level 2 or deeper shares Level2ItemTemplate. Items that are not a
 * TreeViewNode get null.
 */
using Syncfusion.TreeView.Engine;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    public class TreeViewDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Level0ItemTemplate { get; set; }
        public DataTemplate Level1ItemTemplate { get; set; }
        public DataTemplate Level2ItemTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var node = item as TreeViewNode;
            if (node == null)
                return null;

            if (node.Level == 0)
                return Level0ItemTemplate;
            if (node.Level == 1)
                return Level1ItemTemplate;

            return Level2ItemTemplate;
        }
        
    }
}
