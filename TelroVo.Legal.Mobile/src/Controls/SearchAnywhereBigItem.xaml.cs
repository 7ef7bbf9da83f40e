/*
 * A reusable XAML view that exposes an async command for opening global search and a visibility
 * flag as bindable properties, so a host page can bind both.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchAnywhereBigItem : ContentView
    {
        /// <summary>
        /// No default value is given, so the command stays null until a binding or setter supplies
        /// one. TwoWay mode lets values set on the control flow back to the source.
        /// </summary>
        public static BindableProperty OpenGlobalSearchCommandProperty =
            BindableProperty.Create(
                nameof(OpenGlobalSearchCommand),
                typeof(IAsyncRelayCommand),
                typeof(SearchAnywhereBigItem),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Starts as true until a binding or setter changes it.
        /// </summary>
        public static BindableProperty IsVisibleGlobalSearchProperty =
            BindableProperty.Create(
                nameof(IsVisibleGlobalSearch),
                typeof(bool),
                typeof(SearchAnywhereBigItem),
                defaultValue: true,
                defaultBindingMode: BindingMode.TwoWay);

        public IAsyncRelayCommand OpenGlobalSearchCommand
        {
            get => (IAsyncRelayCommand)GetValue(OpenGlobalSearchCommandProperty);
            set => SetValue(OpenGlobalSearchCommandProperty, value);
        }

        public bool IsVisibleGlobalSearch
        {
            get => (bool)GetValue(IsVisibleGlobalSearchProperty);
            set => SetValue(IsVisibleGlobalSearchProperty, value);
        }

        public SearchAnywhereBigItem()
        {
            // Loads the compiled XAML markup that makes up this view.
            InitializeComponent();
        }
    }
}
