/*
 * A menu entry view built from compiled XAML whose selection state, title and asynchronous select
 * command are bindable properties, so a parent page or view model can drive it through data
 * binding.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContextualMenuItem : ContentView
    {
        /// <summary>
        /// No default value is passed, so IsSelected reads false until it is set or bound.
        /// </summary>
        public static BindableProperty IsSelectedProperty = BindableProperty.
            Create(nameof(IsSelected), typeof(bool), typeof(ContextualMenuItem));
        /// <summary>
        /// Title reads null until it is set or bound.
        /// </summary>
        public static BindableProperty TitleProperty = BindableProperty.
            Create(nameof(Title), typeof(string), typeof(ContextualMenuItem));
        public static BindableProperty SelectCommandProperty = BindableProperty.
            Create(nameof(SelectCommand), typeof(IAsyncRelayCommand), typeof(ContextualMenuItem));

        public bool IsSelected
        {
            // The accessors go through the bindable property store rather than a backing field, so
            // bindings and styles see every change.
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public IAsyncRelayCommand SelectCommand
        {
            get => (IAsyncRelayCommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }
        
        public ContextualMenuItem()
        {
            // Loads the compiled XAML layout; named child elements stay null until this call has
            // run.
            InitializeComponent();
        }
    }
}
