using TinyHelpers.Extensions;

using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Annotations;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;

namespace TelroVo.Legal.Mobile.Views;

[WKView("IdentitySelector", typeof(IdentitySelectorViewModel)), XamlCompilation(XamlCompilationOptions.Compile)]
public partial class IdentitySelectorPage : BaseSearchPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IdentitySelectorPage" /> class.
    /// </summary>
    public IdentitySelectorPage()
    {
        // Loads the compiled XAML layout. It must run first in the constructor, or the named
        // elements declared in the XAML stay null until it is called.
        InitializeComponent();
    }
}
