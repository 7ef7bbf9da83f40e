/*
 * Subclasses the shared calendar page under the "Calendar" view key, changing only which XAML it
 * loads.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.IT.Views
{
    [WKView("Calendar", null)]
    public partial class CalendarPage : Legal.Mobile.Views.CalendarPage
    {
        public CalendarPage()
        {
            InitializeComponent();
        }

    }
}
