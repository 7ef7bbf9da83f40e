/*
 * Holds one appointment and its display settings as a reusable view. Each property reads and
 * writes through GetValue and SetValue, so XAML bindings and code share one value store and change
 * notifications. The constructor builds the view from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppointmentItem : ContentView
    {
        #region Public Properties
        public Models.Appointment Appointment
        {
            get { return (Models.Appointment)GetValue(AppointmentProperty); }
            set { SetValue(AppointmentProperty, value); }
        }

        public bool IsVisibleReferenceName
        {
            get { return (bool)GetValue(IsVisibleReferenceNameProperty); }
            set { SetValue(IsVisibleReferenceNameProperty, value); }
        }

        /// <summary>
        /// The view holds both async commands, which take an object parameter, for binding but
        /// never executes them itself.
        /// </summary>
        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand<object> TreeDotsCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand<object>)GetValue(TreeDotsCommandProperty); }
            set { SetValue(TreeDotsCommandProperty, value); }
        }

        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand<object> TapItemCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand<object>)GetValue(TapItemCommandProperty); }
            set { SetValue(TapItemCommandProperty, value); }
        }
        #endregion

        #region Ctors
        public AppointmentItem()
        {
            // Builds the child elements declared in the XAML. It must run before any of those
            // elements are used.
            InitializeComponent();
        }
        #endregion
    }
}
