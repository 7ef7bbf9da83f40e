/*
 * Declares the bindable properties of the TaskItem control: the Appointment it shows, a flag for
 * showing a reference name, and two asynchronous commands that take an Appointment. All four
 * default to two-way binding, so a value set on the control also flows back to the bound source.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class TaskItem : ContentView
    {
        /// <summary>
        /// The default is null, so the control has no Appointment until a binding or setter
        /// supplies one.
        /// </summary>
        public static BindableProperty TaskProperty = BindableProperty.Create(nameof(Task), typeof(Appointment), typeof(TaskItem), defaultValue: default(Appointment), defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty IsVisibleReferenceNameProperty = BindableProperty.Create(nameof(IsVisibleReferenceName), typeof(bool), typeof(TaskItem), defaultValue: false, defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty TreeDotsCommandProperty = BindableProperty.Create(nameof(TreeDotsCommand), typeof(IAsyncRelayCommand<Appointment>), typeof(TaskItem), defaultValue: default(IAsyncRelayCommand<Appointment>), defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty TapItemCommandProperty = BindableProperty.Create(nameof(TapItemCommand), typeof(IAsyncRelayCommand<Appointment>), typeof(TaskItem), defaultValue: default(IAsyncRelayCommand<Appointment>), defaultBindingMode: BindingMode.TwoWay);

    }
}
