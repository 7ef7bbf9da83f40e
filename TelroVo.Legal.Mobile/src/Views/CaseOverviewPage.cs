using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views;
using Xamarin.Forms.Xaml;
using IServiceProvider = System.IServiceProvider;

namespace TelroVo.Legal.Mobile.Views
{
    [global::TelroVo.Core.Mobile.Abstractions.Annotations.WKView("CaseOverview", typeof(global::TelroVo.Legal.Mobile.ViewModels.CaseOverviewViewModel))]
    [global::Xamarin.Forms.Xaml.XamlFilePath("Views/CaseOverviewPage.xaml")]
    public partial class CaseOverviewPage : global::TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
    {
    }
}
