using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Utilities;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// A View.
    /// </summary>
    [WKView("Calendar", typeof(CalendarViewModel))]
    public partial class CalendarPage : WKContentPageBase
    {
    }
}
