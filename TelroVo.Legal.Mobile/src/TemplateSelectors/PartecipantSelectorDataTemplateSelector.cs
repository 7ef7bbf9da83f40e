/*
 * Chooses templates for Syncfusion tree nodes by depth and content. Nodes at level 0 and level 1
 * each have their own template. A deeper node holding a GeneralParticipant gets Level2a when its
 * GeneralType is Member and Level2b otherwise. Items that are not a TreeViewNode get null.
 */
using TelroVo.Legal.Mobile.Models.Participant;
using Syncfusion.TreeView.Engine;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    public class PartecipantSelectorDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Level0ItemTemplate { get; set; }
        public DataTemplate Level1ItemTemplate { get; set; }
        public DataTemplate Level2aItemTemplate { get; set; }
        public DataTemplate Level2bItemTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var node = item as TreeViewNode;
            if (node == null)
                return null;

            if (node.Level == 0)
                return Level0ItemTemplate;
            if (node.Level == 1)
                return Level1ItemTemplate;
            // The level checks run first, so a GeneralParticipant at level 0 or 1 still gets that
            // level's template, never Level2a or Level2b.
            if (node.Content is GeneralParticipant participant)
            {
                if (participant.GeneralType == TypeGeneralPartecipant.Member)
                    return Level2aItemTemplate;
                else
                    return Level2bItemTemplate;
            }

            // Deeper nodes without a GeneralParticipant get a fresh template with an empty view, not null.
            return new DataTemplate(() => new ContentView());
        }
        
    }
}
