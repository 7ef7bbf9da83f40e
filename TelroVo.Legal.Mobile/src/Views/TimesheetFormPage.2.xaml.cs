/*
 * Partial page whose layout comes from compiled XAML, tagged with a WKView attribute pairing
 * "TimesheetForm" with TimesheetFormViewModel.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlFilePath("Views/TimesheetFormPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("TimesheetForm", typeof(TimesheetFormViewModel))]
    public partial class TimesheetFormPage : WKContentPageBase
    {
        public TimesheetFormPage()
        {
            // Builds the controls declared in the XAML, so it must run before anything touches
            // them.
            InitializeComponent();
        }
    }
}
