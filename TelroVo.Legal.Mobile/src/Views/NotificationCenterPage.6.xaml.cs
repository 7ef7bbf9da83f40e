/*
 * Builds the notification center page by loading its XAML layout and then running a setup call on
 * its PageRoot element.
 */
using System.Diagnostics.CodeAnalysis;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class NotificationCenterPage : WKContentPageBase
    {
        #region Constructors
        public NotificationCenterPage()
        {
            InitializeComponent();
            // This stays after InitializeComponent so that PageRoot is only used once the page's
            // markup has been loaded.
            PageRoot.InitCrashlyticsOnAsyncTouchedCommand();
        }
        #endregion
    }
}
