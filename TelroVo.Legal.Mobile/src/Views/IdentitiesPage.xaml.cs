/*
 * Page whose attribute links the name Identities to IdentitiesViewModel; construction only loads
 * its XAML layout.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views;

[WKView("Identities", typeof(IdentitiesViewModel))]
public partial class IdentitiesPage : WKContentPageBase
{
    public IdentitiesPage()
    {
        // Named XAML elements stay null until this runs.
        InitializeComponent();
    }
}
