/*
 * A reusable view exposing a title, a subtitle and an async command as bindable properties that a
 * hosting page can set through bindings; its layout comes from the paired XAML loaded in the
 * constructor.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchAnywhereItem : ContentView
    {
        /// <summary>
        /// Defaults to null, so no command is held until one is bound; OneWay lets values flow only
        /// from the source into this view.
        /// </summary>
        public static BindableProperty OpenGlobalSearchCommandProperty =
            BindableProperty.Create(nameof(OpenGlobalSearchCommand), typeof(IAsyncRelayCommand), typeof(SearchAnywhereItem), null, BindingMode.OneWay);

        public IAsyncRelayCommand OpenGlobalSearchCommand
        {
            get => (IAsyncRelayCommand)GetValue(OpenGlobalSearchCommandProperty);
            set => SetValue(OpenGlobalSearchCommandProperty, value);
        }

        public static BindableProperty SubtitleProperty = BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(SearchAnywhereItem), null, BindingMode.OneWay);

        /// <summary>
        /// Values live in the bindable property store rather than a backing field, so bindings and
        /// styles can set them.
        /// </summary>
        public string Subtitle
        {
            get => (string)GetValue(SubtitleProperty);
            set => SetValue(SubtitleProperty, value);
        }

        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SearchAnywhereItem), null, BindingMode.OneWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public SearchAnywhereItem()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
