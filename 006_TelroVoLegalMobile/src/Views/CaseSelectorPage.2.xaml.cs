using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseSelector", typeof(CaseSelectorViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseSelectorPage
    {
        /// <summary>
        /// Row layout and tap-to-select live in the XAML template; each row's TouchEffect binds to
        /// the page's SelectedItemCommand.
        /// </summary>
        public CaseSelectorPage()
        {
            // Must run first: the x:Reference to caseSelectorPage resolves only after the XAML
            // loads.
            InitializeComponent();
        }
    }
}
