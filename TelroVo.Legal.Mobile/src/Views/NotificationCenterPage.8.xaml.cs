using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// The notifications center page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("NotificationCenter", typeof(NotificationCenterViewModel))]
    public partial class NotificationCenterPage : WKContentPageBase
    {
        
    }
}
