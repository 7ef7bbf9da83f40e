/*
 * Sets up the calendar page by enabling the experimental RadioButton and SwipeView flags, then
 * loading its XAML layout.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CalendarPage : WKContentPageBase
    {
        public CalendarPage()
        {
            // Must come before InitializeComponent, which creates the XAML controls.
            Xamarin.Forms.Device.SetFlags(new[] { "RadioButton_Experimental", "SwipeView_Experimental" });
            InitializeComponent();
        }
    }
}
