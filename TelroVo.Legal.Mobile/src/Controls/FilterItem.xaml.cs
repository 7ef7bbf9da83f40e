/*
 * Exposes a filter count, a derived filtered flag and a command for showing filters as bindable
 * properties of a Xamarin.Forms view. Changing FilterItemsCount runs a callback that recomputes
 * IsFiltered, so the flag follows the count.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterItem : ContentView
    {
        public static BindableProperty IsFilteredProperty = BindableProperty.Create(nameof(IsFiltered), typeof(bool), typeof(FilterItem), false, BindingMode.OneWay);
        /// <summary>
        /// The callback runs only when the count actually changes, so the default 0 never triggers
        /// it; IsFiltered's own default of false keeps the two consistent at start.
        /// </summary>
        public static BindableProperty FilterItemsCountProperty = BindableProperty.Create(nameof(FilterItemsCount), typeof(int), typeof(FilterItem), 0, BindingMode.OneWay, null, OnFilterItemsCountPropertyChanged);
        public static BindableProperty ShowFiltersCommandProperty = BindableProperty.Create(nameof(ShowFiltersCommand), typeof(IAsyncRelayCommand), typeof(FilterItem), null, BindingMode.OneWay);

        private static void OnFilterItemsCountPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is FilterItem filterView)
            {
                // A count of 3 sets IsFiltered true; 0 or any negative count sets it false.
                filterView.IsFiltered = (int)newValue > 0;
            }
        }

        public FilterItem()
        {
            InitializeComponent();
        }

        public IAsyncRelayCommand ShowFiltersCommand
        {
            get => (IAsyncRelayCommand)GetValue(ShowFiltersCommandProperty);
            set => SetValue(ShowFiltersCommandProperty, value);
        }

        public bool IsFiltered
        {
            get => (bool)GetValue(IsFilteredProperty);
            set => SetValue(IsFilteredProperty, value);
        }

        public int FilterItemsCount
        {
            get => (int)GetValue(FilterItemsCountProperty);
            set => SetValue(FilterItemsCountProperty, value);
        }
    }
}
