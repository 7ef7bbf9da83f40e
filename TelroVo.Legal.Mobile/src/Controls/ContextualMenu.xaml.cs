/*
 * A Xamarin.Forms view that holds bindable properties for its menu items, item template, a
 * selection command and a hide command, which its XAML can bind to. Tapping the hide gesture hides
 * the view first and then awaits the hide command, if one is set.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class ContextualMenu : ContentView
    {
        /// <summary>
        /// Typed as object, so any value can be bound here; the property itself does no type
        /// checking.
        /// </summary>
        public static BindableProperty MenuItemsProperty = BindableProperty.Create(nameof(MenuItems), typeof(object), typeof(ContextualMenu));

        public static BindableProperty SelectCommandProperty = BindableProperty.Create(nameof(SelectCommand), typeof(IAsyncRelayCommand), typeof(ContextualMenu));

        public static BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ContextualMenu));

        public static BindableProperty HideCommandProperty = BindableProperty.Create(nameof(HideCommand), typeof(IAsyncRelayCommand), typeof(ActionMenu));

        public object MenuItems
        {
            get => GetValue(MenuItemsProperty);
            set => SetValue(MenuItemsProperty, value);
        }

        public IAsyncRelayCommand SelectCommand
        {
            get => (IAsyncRelayCommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }
        
        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public ContextualMenu()
        {
            InitializeComponent();
        }

        public IAsyncRelayCommand HideCommand
        {
            get => (IAsyncRelayCommand)GetValue(HideCommandProperty);
            set => SetValue(HideCommandProperty, value);
        }

        /// <summary>
        /// An event handler, hence async void. The view is hidden before the await, so it
        /// disappears at once even when the command is slow.
        /// </summary>
        private async void HideTapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            IsVisible = false;

            // With no HideCommand bound, the tap still hides the menu.
            if (HideCommand is not null)
            {
                await HideCommand.ExecuteAsync(null);
            }
        }
    }
}
