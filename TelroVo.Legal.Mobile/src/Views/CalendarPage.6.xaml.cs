using DevExpress.XamarinForms.Scheduler;
using Syncfusion.SfCalendar.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Calendar", typeof(CalendarViewModel))]
    public partial class CalendarPage : WKContentPageBase
    {
    }
}
