/*
 * Exposes a header string and an arbitrary nested view as bindable properties, so a page can set
 * or bind both.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpandSection : ContentView
    {
        /// <summary>
        /// Defaults to null with TwoWay binding, so changes written here flow back to a bound
        /// source.
        /// </summary>
        public static BindableProperty MainLabelProperty = BindableProperty.Create(
        "MainLabel",
        typeof(string),
        typeof(ExpandSection),
        null,
        BindingMode.TwoWay);

        public static BindableProperty ContentInsideProperty = BindableProperty.Create(
        "ContentInside",
        typeof(View),
        typeof(ExpandSection),
        null,
        BindingMode.TwoWay);

        public string MainLabel
        {
            // Values live in the bindable property store rather than a field, so bindings, styles
            // and direct sets all go through it.
            get => (string)GetValue(MainLabelProperty);
            set => SetValue(MainLabelProperty, value);
        }
        public View ContentInside
        {
            get => (View)GetValue(ContentInsideProperty);
            set => SetValue(ContentInsideProperty, value);
        }

        public ExpandSection()
        {
            // Builds the view's elements from its compiled XAML.
            InitializeComponent();
        }
    }
}
