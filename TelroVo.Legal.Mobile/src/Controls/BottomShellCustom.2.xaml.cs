/*
 * Registers two two-way bindable properties on this ContentView: an async command taking an int,
 * and an int selection.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class BottomShellCustom : ContentView
    {
        /// <summary>
        /// The command starts as null until a binding supplies one.
        /// </summary>
        public static BindableProperty TabTouchUpCommandProperty = BindableProperty.Create(nameof(TabTouchUpCommand), typeof(IAsyncRelayCommand<int>), typeof(BottomShellCustom), null, BindingMode.TwoWay);
        /// <summary>
        /// Two-way mode lets the control push a changed selection back to the bound source.
        /// </summary>
        public static BindableProperty SelectedTabProperty = BindableProperty.Create(nameof(SelectedTab), typeof(int), typeof(BottomShellCustom), null, BindingMode.TwoWay);
    }
}
