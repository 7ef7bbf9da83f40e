using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseSearchPage 
    {
        /// <summary>
        /// The item template of the search results, which a page sets in its XAML.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// Base class comes from the XAML root element, WKContentPageBase.
        /// </summary>
        public BaseSearchPage()
        {
            // Builds the XAML tree; bindings resolve against the BindingContext set later.
            InitializeComponent();
        }
    }
}
