/*
 * Code-behind for the reporting base page; its attribute tags it "ReportBase" with
 * ReportingBaseViewModel, and construction only loads XAML.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("ReportBase", typeof(ReportingBaseViewModel))]
    public partial class ReportingBasePage : WKContentPageBase
    {
        public ReportingBasePage()
        {
            // Loads the XAML markup into this page; it must precede any use of named elements.
            InitializeComponent();
        }
    }
}
