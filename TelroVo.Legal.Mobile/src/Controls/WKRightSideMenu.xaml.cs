/*
 * Right-side menu view whose bindable properties carry a menu command, notification settings, the
 * current user, a biometric flag and an opened flag. The biometric flag is read from a resolved
 * settings service at construction and again each time the hidden view is about to be shown. The
 * static change handler writes new flag values back to that service. Tapping logout runs the bound
 * command with the Logout action.
 */
using System.Runtime.CompilerServices;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKRightSideMenu : ContentView
    {
        #region Data
        private readonly ISettingsService settingsService;
        #endregion

        #region Properties

        #region Commands
        /// <summary>
        /// May be null; a logout tap then only clears IsMenuOpened.
        /// </summary>
        public IAsyncRelayCommand<WKSideMenuAction> SideMenuCommand
        {
            get { return (IAsyncRelayCommand<WKSideMenuAction>)GetValue(SideMenuCommandProperty); }
            set { SetValue(SideMenuCommandProperty, value); }
        }
        #endregion

        public NotificationSettingsDto NotificationSettings
        {
            get { return (NotificationSettingsDto)GetValue(NotificationSettingsProperty); }
            set { SetValue(NotificationSettingsProperty, value); }
        }

        public bool IsBiometricEnabled
        {
            get { return (bool)GetValue(IsBiometricEnabledProperty); }
            set { SetValue(IsBiometricEnabledProperty, value); }
        }

        public UserInformation CurrentUser
        {
            get { return (UserInformation)GetValue(CurrentUserProperty); }
            set { SetValue(CurrentUserProperty, value); }
        }

        public bool IsMenuOpened
        {
            get { return (bool)GetValue(IsMenuOpenedProperty); }
            set { SetValue(IsMenuOpenedProperty, value); }
        }
        #endregion

        #region Constructor
        public WKRightSideMenu()
        {
            InitializeComponent();
            IsMenuOpened = true;
            // Resolved from the service host because the parameterless constructor receives no
            // dependencies.
            settingsService = ServiceHost.Services.Resolve<ISettingsService>();
            IsBiometricEnabled = settingsService.IsBiometricEnabled;
        }
        #endregion

        #region Events

        /// <summary>
        /// Hides the view rather than removing it, and resets IsMenuOpened to its constructor value
        /// of true.
        /// </summary>
        private void HideTapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            IsMenuOpened = true;
            IsVisible = false;
        }

        /// <summary>
        /// Clears IsMenuOpened before awaiting the command. As an async void handler, exceptions
        /// from the command are not returned to the caller.
        /// </summary>
        private async void Logout_Tapped(object sender, System.EventArgs e)
        {
            IsMenuOpened = false;
            if (SideMenuCommand != null)
                await SideMenuCommand.ExecuteAsync(WKSideMenuAction.Logout);
        }

        /// <summary>
        /// The result of the as-cast is dereferenced directly, so this expects only WKRightSideMenu
        /// instances.
        /// </summary>
        private static void OnIsBiometricEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as WKRightSideMenu).settingsService.IsBiometricEnabled = (bool)newValue;
        }

        protected override void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanging(propertyName);

            // This runs before the change, so !IsVisible means the view is hidden and about to be
            // shown. The flag is refreshed then in case the stored setting changed meanwhile.
            if (propertyName == IsVisibleProperty.PropertyName && !IsVisible)
            {
                IsBiometricEnabled = settingsService.IsBiometricEnabled;
            }
        }
	#endregion
    }
}
