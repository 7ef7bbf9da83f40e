/*
 * A content view base that resolves the shared NavigationService from the TinyIoC container when
 * it is constructed, so subclasses can navigate.
 */
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.ViewModels;

namespace TelroVo.Core.Mobile.Abstractions.Views
{
    public abstract class WKContentViewBase : Xamarin.Forms.ContentView
    {
        protected NavigationService NavigationService { get; }

        public WKContentViewBase()
        {
            NavigationService = ServiceHost.Services.Resolve<NavigationService>();
        }
    }
}
