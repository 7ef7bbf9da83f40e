/*
 * Code-behind for the identities page; the attribute tags it with the name "Identities" and the
 * IdentitiesViewModel type, and the constructor only builds its XAML layout.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models.Reporting;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Identities", typeof(IdentitiesViewModel))]
    public partial class IdentitiesPage : WKContentPageBase
    {
        public IdentitiesPage()
        {
            // Builds the controls declared in this page's XAML; named elements stay unset until
            // this runs.
            InitializeComponent();
        }
    }
}
