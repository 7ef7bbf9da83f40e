/*
 * Tab item identified by an integer id, with its own tab index separate from the base Index. The
 * constructor assigns Selected, so the styling applies at once.
 */
namespace TelroVo.Legal.Mobile.Models.TabViewModel
{
    public class GlobalSearchItemTabView : ItemTabViewBase
    {
        
        public int Id { get; set; }
        public int IndexTab { get; set; }


        public GlobalSearchItemTabView(int id, int indexTab, string name, bool selected)
        {
            Id = id;
            IndexTab = indexTab;
            Name = name;
            Selected = selected;
        }
    }
}
