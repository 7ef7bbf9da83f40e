/*
 * Code-behind for a XAML page that loads its markup and then gives the FollowUpActionMenu element
 * an item template built by a base-class method.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("NewFollowUp", typeof(NewFollowUpViewModel))]
    public partial class NewFollowUpPage : WKContentPageBase
    {
        public NewFollowUpPage()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates the named FollowUpActionMenu
            // element; before that call the field is still null.
            FollowUpActionMenu.ItemTemplate = CreateContextualMenuItemTemplate();
        }
    }
}
