/*
 * Adds to the IdentitiesPage partial class a static factory for a DataTemplate whose items each
 * render as an empty StackLayout.
 */
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentitiesPage : WKContentPageBase
    {
        private static DataTemplate CreateIdentityItemTemplate()
        {
            // The lambda runs each time the template is inflated, so every item gets its own new
            // StackLayout instead of sharing one view.
            return new DataTemplate(() => new StackLayout());
        }
    }
}
