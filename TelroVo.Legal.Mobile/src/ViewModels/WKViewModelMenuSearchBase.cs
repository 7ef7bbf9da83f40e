using System;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Settings;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Base Screen view model
    /// </summary>
    public abstract class WKViewModelMenuSearchBase : WKViewModelSearchLegalBase
    {

        protected readonly IAuthorizationService authorizationService;
        protected readonly CaseService caseService;
        protected readonly NotificationService notificationService;
        private readonly IPlatformService platformService;

        #region Constructor

        /// <summary>
        /// Keeps the four injected services for the notification and logout flows below, and wires
        /// the side-menu and settings commands to their handlers so bound views can invoke them.
        /// </summary>
        public WKViewModelMenuSearchBase(IAuthorizationService authorizationService, CaseService caseService, NotificationService notificationService, IPlatformService platformService)
        {
            this.authorizationService = authorizationService;
            this.caseService = caseService;
            this.notificationService = notificationService;
            this.platformService = platformService;
            OpenSideMenuCommand = new AsyncRelayCommand(OpenSideMenuAsync);
            SelectedSideMenuItemCommand = new AsyncRelayCommand<WKSideMenuAction>(ActionSelectedAsync);
            ChangeStateCommand = new AsyncRelayCommand(ChangeSettingsAsync);
        }

        #endregion Constructor

        #region Private properties

        /// <summary>
        /// Backing field for IsVisibleSideMenu; the settings flows below use it as a guard, so
        /// settings are only changed or prompted for while the menu is shown.
        /// </summary>
        private bool isVisibleSideMenu;

        #endregion Private properties

        #region Public properties

        public bool IsVisibleSideMenu
        {
            get => isVisibleSideMenu;
            set => SetProperty(ref isVisibleSideMenu, value);
        }

        /// <summary>
        /// Holds the loaded notification preferences; it stays null until GetSettingsAsync
        /// succeeds, and CheckNotificationEnabled does nothing while it is null.
        /// </summary>
        private NotificationSettingsDto notificationSettings;
        public NotificationSettingsDto NotificationSettings
        {
            get => notificationSettings;
            set => SetProperty(ref notificationSettings, value);
        }

        #endregion Public properties

        public IAsyncRelayCommand<WKSideMenuAction> SelectedSideMenuItemCommand { get; }
        public IAsyncRelayCommand ChangeStateCommand { get; }

        #region Private Methods

        /// <summary>
        /// CheckNotificationEnabled is not awaited, so the menu becomes visible at once while any
        /// switch-off save is still running.
        /// </summary>
        async Task OpenSideMenuAsync()
        {
            CheckNotificationEnabled();
            IsVisibleSideMenu = true;
        }


        /// <summary>
        /// Saves the current NotificationSettings, except when the device is not registered for
        /// notifications, the menu is open and a setting is active; then it switches everything
        /// off, saves, and offers to open the app settings.
        /// </summary>
        protected async Task ChangeSettingsAsync()
        {
            try
            {
                // Example: not registered, menu open, CheckNotificationActive true, so the
                // disable-and-prompt branch runs; if the device is registered, the else branch
                // saves the settings unchanged.
                if (platformService.registeredForNotifications() is false && IsVisibleSideMenu && NotificationSettings.CheckNotificationActive())
                {
                    // Switches the settings off before saving, so the stored preferences match a
                    // device that cannot receive notifications.
                    NotificationSettings.SetAllFalse();
                    try
                    {
                        var resultSettings = await notificationService.SaveNoticationSettingsAsync(NotificationSettings);

                        // The prompt is only shown after a successful save; a failed result ends
                        // the branch silently.
                        if (resultSettings.Success)
                        {
                            var supportSettings = await Application.Current.MainPage.DisplayAlert(TranslationService.GetString("General.TitleNotificationDisabled"),
                                                                                                      TranslationService.GetString("General.MessageNotificationDisabled"),
                                                                                                      TranslationService.GetString("General.GoToSettings"),
                                                                                                      TranslationService.GetString("General.CancelSetting"));

                            // DisplayAlert returns true for the accept button, here the
                            // go-to-settings choice, so only that choice opens the app settings.
                            if (supportSettings is true)
                                await platformService.OpenAppSettingsAsync();
                        }
                    }
                    catch (Exception error)
                    {
                        await ShowErrorAsync(error);
                    }
                }
                else
                {
                    try
                    {
                        await notificationService.SaveNoticationSettingsAsync(NotificationSettings);
                    }
                    catch (Exception error)
                    {
                        await ShowErrorAsync(error);
                    }
                }
            
            }
            catch (Exception error)
            {
                await ShowErrorAsync(error);
            }

            // Runs after every branch, errors included. Example: Events false and FollowUp true
            // shows the icon; null settings give null, and null is true is false, so the icon is
            // hidden.
            IsVisibleNotificationsIcon = NotificationSettings?.Events is true || NotificationSettings?.FollowUp is true;
        }

        /// <summary>
        /// This runs as async void, so callers continue before the save finishes; any exception
        /// from the save is shown here. Nothing is done while NotificationSettings is null.
        /// </summary>
        public async void CheckNotificationEnabled()
        {
            try
            {
                // Unlike ChangeSettingsAsync, this does not check whether the menu is open or any
                // setting is active.
                if (platformService.registeredForNotifications() is false && NotificationSettings != null)
                {
                    NotificationSettings.SetAllFalse();
                    await notificationService.SaveNoticationSettingsAsync(NotificationSettings);
                    IsVisibleNotificationsIcon = false;
                }
            }
            catch (Exception error)
            {
                await ShowErrorAsync(error);
            }
        }

        /// <summary>
        /// Loads the settings, then sets the icon from them; on failure it hides the icon, shows
        /// the error and does not rethrow, so callers continue.
        /// </summary>
        protected async Task GetSettingsAsync()
        {
            try
            {
                NotificationSettings = await notificationService.GetInitializeNotificationSettingAsync();
                // Same rule as in ChangeSettingsAsync: visible when Events or FollowUp is true.
                IsVisibleNotificationsIcon = NotificationSettings?.Events is true || NotificationSettings?.FollowUp is true;
            }
            catch (Exception error)
            {
                IsVisibleNotificationsIcon = false;
                await ShowErrorAsync(error);
            }
        }

        /// <summary>
        /// Any action other than Logout and ChangeSettings falls through the switch and does
        /// nothing.
        /// </summary>
        async Task ActionSelectedAsync(WKSideMenuAction actionMenuItem)
        {
            switch (actionMenuItem)
            {
                case WKSideMenuAction.Logout:
                    // The menu and tab bar are hidden before LogoutAsync is awaited.
                    IsVisibleSideMenu = false;
                    IsTabBarVisible = false;
                    await LogoutAsync();
                    break;
                case WKSideMenuAction.ChangeSettings:
                    // ChangeSettingsAsync checks the same flag inside its disable branch; this
                    // check also stops the plain save while the menu is closed.
                    if (IsVisibleSideMenu)
                        await ChangeSettingsAsync();
                    break;
            }
        }

        /// <summary>
        /// As async void, this returns to its caller at the first await; errors from the
        /// notification setup are shown, and base.OnEntered still runs afterwards.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            try
            {
                await ManagePushNotificationsSettingsAsync();
            }
            catch (Exception error)
            {
                await ShowErrorAsync(error);
            }
            base.OnEntered(parameter);
        }

        /// <summary>
        /// The order matters: settings must be loaded before CheckNotificationEnabled, which skips
        /// its work while NotificationSettings is null. Errors from the count call propagate to the
        /// caller, while GetSettingsAsync handles its own.
        /// </summary>
        public override async Task ManagePushNotificationsSettingsAsync()
        {
            NotificationsCount = await notificationService.GetCountNotificationsAsync();
            await GetSettingsAsync();
            // Not awaited, so this method can complete before a switch-off save finishes.
            CheckNotificationEnabled();
        }

        #endregion Private Methods

    }
}
