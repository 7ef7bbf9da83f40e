/*
 * Bottom tab bar that turns a tapped tab index into a Shell route and navigates there. The
 * constructor installs an async command for the index. While the command runs, the whole view
 * stays disabled, so extra taps are ignored until a 300 ms pause after navigation ends.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static TelroVo.Legal.Mobile.Features;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomShellCustom : ContentView
    {
        #region Bindables
        /// <summary>
        /// The command is bindable so markup can bind to it; the constructor assigns the internal
        /// handler, which takes the tapped index as its parameter.
        /// </summary>
        public static readonly BindableProperty TabTouchUpCommandProperty =
            BindableProperty.Create(nameof(TabTouchUpCommand), typeof(IAsyncRelayCommand<int>), typeof(BottomShellCustom), default(IAsyncRelayCommand<int>));
        
        public IAsyncRelayCommand<int> TabTouchUpCommand
        {
            get => (IAsyncRelayCommand<int>)GetValue(TabTouchUpCommandProperty);
            set => SetValue(TabTouchUpCommandProperty, value);
        }

        public static readonly BindableProperty SelectedTabProperty =
            BindableProperty.Create(nameof(SelectedTab), typeof(int), typeof(BottomShellCustom), default(int));

        public int SelectedTab
        {
            get => (int)GetValue(SelectedTabProperty);
            set => SetValue(SelectedTabProperty, value);
        }
        #endregion

        #region Constructor
        public BottomShellCustom()
        {
            InitializeComponent();

            TabTouchUpCommand = new AsyncRelayCommand<int>(TabTouchUpAsync);
        }
        #endregion

        #region Methods
        private async Task TabTouchUpAsync(int index)
        {
            // A tap that arrives while an earlier one is still pending returns here without doing
            // anything.
            if (!IsEnabled)
            {
                return;
            }
            
            IsEnabled = false;
            
            // Indexes outside 0 to 4 leave this empty, so nothing is navigated, but the view is
            // still disabled for 300 ms.
            var routePath = string.Empty;
            switch (index)
            {
                case 0:
                    routePath = nameof(Case);

                    break;

                case 1:
                    routePath = nameof(ToDos);

                    break;

                case 2:
                    routePath = nameof(Calendar);

                    break;

                case 3:
                    routePath = nameof(Identities);

                    break;

                case 4:
                    routePath = nameof(Timesheet);

                    break;  
            }

            if (!string.IsNullOrWhiteSpace(routePath))
            {
                await Task.Delay(300);
                // The "///" prefix makes an absolute Shell route, so index 2 goes to
                // "///Calendar"; false turns off the transition animation.
                await Shell.Current.GoToAsync("///" + routePath, false);
            }

            await Task.Delay(300);
            IsEnabled = true;
        }
        #endregion
    }
}
