/*
 * Renders one Appointment as a reusable view, with a boolean flag and two async commands that take
 * an Appointment, all of which a parent page supplies through bindable properties. Each CLR
 * property wraps GetValue/SetValue, so values set from XAML bindings and from code share the same
 * storage.
 */
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TaskItem : ContentView
    {
        /// <summary>
        /// Registered without a default value, so Task reads null until a binding or caller sets
        /// it.
        /// </summary>
        public static BindableProperty TaskProperty = BindableProperty.Create(nameof(Task), typeof(Appointment), typeof(TaskItem));
        public static BindableProperty IsVisibleReferenceNameProperty = BindableProperty.Create(nameof(IsVisibleReferenceName), typeof(bool), typeof(TaskItem));
        public static BindableProperty TreeDotsCommandProperty = BindableProperty.Create(nameof(TreeDotsCommand), typeof(IAsyncRelayCommand<Appointment>), typeof(TaskItem));
        public static BindableProperty TapItemCommandProperty = BindableProperty.Create(nameof(TapItemCommand), typeof(IAsyncRelayCommand<Appointment>), typeof(TaskItem));

        public TaskItem()
        {
            // Loads the compiled XAML markup for this view.
            InitializeComponent();
        }

        public Appointment Task
        {
            get => (Appointment)GetValue(TaskProperty);
            set => SetValue(TaskProperty, value);
        }

        public bool IsVisibleReferenceName
        {
            // The unboxing cast cannot meet null, because a bool bindable property defaults to
            // false.
            get => (bool)GetValue(IsVisibleReferenceNameProperty);
            set => SetValue(IsVisibleReferenceNameProperty, value);
        }

        public IAsyncRelayCommand<Appointment> TreeDotsCommand
        {
            // Reads null when no command is bound.
            get => (IAsyncRelayCommand<Appointment>)GetValue(TreeDotsCommandProperty);
            set => SetValue(TreeDotsCommandProperty, value);
        }

        public IAsyncRelayCommand<Appointment> TapItemCommand
        {
            get => (IAsyncRelayCommand<Appointment>)GetValue(TapItemCommandProperty);
            set => SetValue(TapItemCommandProperty, value);
        }
    }
}
