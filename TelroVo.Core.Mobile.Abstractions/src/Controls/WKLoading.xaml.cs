/*
 * Code-behind for a XAML-defined loading view that adds a one-way bindable IsBusy property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Core.Mobile.Abstractions.Controls
{
    public partial class WKLoading : ContentView
    {
        public static Xamarin.Forms.BindableProperty IsBusyProperty = Xamarin.Forms.BindableProperty.Create(
            nameof(IsBusy),
            typeof(bool),
            typeof(WKLoading),
            null,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The value is stored as a bool in the bindable property and is exposed as object.
        /// </summary>
        public object IsBusy
        {
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }
            set
            {
                this.SetValue(IsBusyProperty, value);
            }
        }

        public WKLoading()
        {
            // Loads the view's XAML. It must run before any element declared there is used.
            InitializeComponent();
        }
    }
}
