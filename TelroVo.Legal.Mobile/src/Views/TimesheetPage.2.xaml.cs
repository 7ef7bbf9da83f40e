namespace TelroVo.Legal.Mobile.Views
{
    using TelroVo.Core.Mobile.Abstractions.Annotations;
    using TelroVo.Legal.Mobile.ViewModels;
    using TelroVo.Core.Mobile.Abstractions.Views;
    using Xamarin.Forms.Xaml;

    [WKView("Timesheet", typeof(TimesheetViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimesheetPage : WKContentPageBase
    {
    }
}
