using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("OfficeMemberSelector", typeof(OfficeMemberSelectorViewModel))]
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        /// <summary>
        /// Builds a fresh template each call; the factory creates a new StackLayout for every list
        /// cell that uses it.
        /// </summary>
        private static DataTemplate CreateSpacerTemplate()
        {
            // Fixed 8-unit height request gives a small gap.
            return new DataTemplate(() => new StackLayout { HeightRequest = 8d });
        }
    }
}
