using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Calendar", typeof(CalendarViewModel))]
    public partial class CalendarPage
        : WKContentPageBase
    {
    }
}
