namespace TelroVo.Legal.Mobile.Views
{
    using TelroVo.Core.Mobile.Abstractions.Annotations;
    using TelroVo.Core.Mobile.Abstractions.Views;
    using TelroVo.Legal.Mobile.ViewModels;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Represents the NotificationCenter page.
    /// </summary>
    [WKView("NotificationCenter", typeof(NotificationCenterViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationCenterPage : WKContentPageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationCenterPage" /> class.
        /// </summary>
        public NotificationCenterPage()
        {
            // InitializeComponent builds the layout compiled from the XAML file; named elements
            // stay null until it runs, so any code touching them must come after this call.
            InitializeComponent();
            InitializeContent();
        }
    }
}
