/*
 * Code-behind for a chip-based search page that is registered under the "PartecipantsSelector" key
 * with its view model, and that uses a participant-specific template for its result cards.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("PartecipantsSelector", typeof(PartecipantsSelectorViewModel))]
    public partial class PartecipantsSelectorPage : BaseSearchChipsPage
    {
        public PartecipantsSelectorPage()
        {
            // Builds the XAML-declared content first, before the base card style is replaced
            // below.
            InitializeComponent();

            // Replace default template style with custom style for results list
            ReplaceStyle(StyleService.For("BaseSearchCardViewStyle"),
                "PartecipantSelectorCardViewItemTemplate");
        }
    }
}
