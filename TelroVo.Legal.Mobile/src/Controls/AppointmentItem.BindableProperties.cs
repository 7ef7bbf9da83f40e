/*
 * Registers bindable properties for the AppointmentItem view so pages can bind an appointment, a
 * reference-name visibility flag and two async commands to it.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.Models;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class AppointmentItem : ContentView
    {
        /// <summary>
        /// Defaults to null, so the view has no appointment until a binding supplies one.
        /// </summary>
        public static BindableProperty AppointmentProperty =
            BindableProperty.Create(nameof(Appointment), typeof(Appointment), typeof(AppointmentItem), default(Appointment));

        /// <summary>
        /// Defaults to false, so the reference name stays hidden unless set.
        /// </summary>
        public static BindableProperty IsVisibleReferenceNameProperty =
            BindableProperty.Create(nameof(IsVisibleReferenceName), typeof(bool), typeof(AppointmentItem), default(bool));

        /// <summary>
        /// Both commands default to null and take an object parameter.
        /// </summary>
        public static BindableProperty TreeDotsCommandProperty =
            BindableProperty.Create(nameof(TreeDotsCommand), typeof(IAsyncRelayCommand<object>), typeof(AppointmentItem), default(IAsyncRelayCommand<object>));

        public static BindableProperty TapItemCommandProperty =
            BindableProperty.Create(nameof(TapItemCommand), typeof(IAsyncRelayCommand<object>), typeof(AppointmentItem), default(IAsyncRelayCommand<object>));
    }
}
