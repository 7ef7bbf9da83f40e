/*
 * A base view model that pages bind to for busy, spinner, skeleton, title and notification-badge
 * state. The constructor resolves the logger, navigation, identity, localization and translation
 * services from ServiceHost and builds the logout, back and notification-center commands. Loads
 * run through ExecuteAsync or ExecuteWithLoadingAsync, which set the display flags around a
 * delegate. Error overloads all end in one ShowErrorAsync that logs, turns the exception type into
 * translated alert text, and may log out or go back. Push data is stored in the static
 * NotificationService and then routed by area to virtual handlers that derived view models
 * override.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using Plugin.FirebasePushNotification;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Notifications;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.ViewModels
{
    public abstract class WKViewModelBase : ObservableRecipient, IWKNavigable
    {

        private string selectedScrollKey;
        public string SelectedScrollKey
        {
            get => selectedScrollKey;
            set => SetProperty(ref selectedScrollKey, value);
        }

        private bool isBusy;
        /// <summary>
        /// Starts as true; a derived class can change it through
        /// SetIsDisableAndroidDeviceBackButtonPressed or override the virtual getter below.
        /// </summary>
        protected bool isDisableAndroidDeviceBackButtonPressed = true;
        protected const int lowRemainingThreshold = 5;
        protected const int itemsForPagination = 25;
        
        public void SetIsDisableAndroidDeviceBackButtonPressed(bool isDisable)
        {
            isDisableAndroidDeviceBackButtonPressed = isDisable;
        }
        public virtual bool IsDisableAndroidDeviceBackButtonPressed()
        {
            return isDisableAndroidDeviceBackButtonPressed;
        }


        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        private bool isLoadingButton;
        public bool IsLoadingButton
        {
            get => isLoadingButton;
            set => SetProperty(ref isLoadingButton, value);
        }

        private bool isOpenedNotAuthorized;
        public bool IsOpenedNotAuthorized
        {
            get => isOpenedNotAuthorized;
            set => SetProperty(ref isOpenedNotAuthorized, value);
        }

        private string headerTextNotAuthorized;
        public string HeaderTextNotAuthorized
        {
            get => headerTextNotAuthorized;
            set => SetProperty(ref headerTextNotAuthorized, value);
        }

        private string contentTextNotAuthorized;
        public string ContentTextNotAuthorized
        {
            get => contentTextNotAuthorized;
            set => SetProperty(ref contentTextNotAuthorized, value);
        }

        private bool isSpinnerVisible;
        public bool IsSpinnerVisible
        {
            get => isSpinnerVisible;
            set => SetProperty(ref isSpinnerVisible, value);
        }

        /// <summary>
        /// Starts as true so the skeleton shows before the first load; ExecuteAsync clears it when
        /// a load ends and shows it again only for a load run with clear set.
        /// </summary>
        private bool isSkeletonVisible = true;
        public bool IsSkeletonVisible
        {
            get => isSkeletonVisible;
            set => SetProperty(ref isSkeletonVisible, value);
        }

        private bool isGrouped;
        public bool IsGrouped
        {
            get => isGrouped;
            set => SetProperty(ref isGrouped, value);
        }

        private bool isSearching;
        public bool IsSearching
        {
            get => isSearching;
            set => SetProperty(ref isSearching, value);
        }
         private bool isFirstStart = true;
        public bool IsFirstStart
        {
            get => isFirstStart;
            set => SetProperty(ref isFirstStart, value);
        }

        /// <summary>
        /// Set to true by ExecuteAsync after each load, even one that threw; reset to false only
        /// when ExecuteAsync is called with clear.
        /// </summary>
        protected bool isLoaded = false;

        private bool isEnableShell;
        public bool IsEnableShell
        {
            get => isEnableShell;
            set => SetProperty(ref isEnableShell, value);
        }

        private string title;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }
        private string buttonConfirm;
        public string ButtonConfirm
        {
            get => buttonConfirm;
            set => SetProperty(ref buttonConfirm, value);
        }
        private string buttonLoadingTitle;
        public string ButtonLoadingTitle
        {
            get => buttonLoadingTitle;
            set => SetProperty(ref buttonLoadingTitle, value);
        }
        private bool isTabBarVisble;
        public bool IsTabBarVisible
        {
            get => isTabBarVisble;
            set => SetProperty(ref isTabBarVisble, value);
        }
        protected ILogger Logger { get; }
        protected NavigationService NavigationService { get; }
        public ILocalizationService LocalizationService { get; }
        protected ITranslationService TranslationService { get; }
        public IIdentityService IdentityService { get; }

        public AsyncRelayCommand LogoutCommand { get; }
        /// <summary>
        /// These command properties have setters, so a derived class can replace the back command
        /// built in the constructor; the side-menu commands are not assigned here.
        /// </summary>
        public AsyncRelayCommand BackButtonCommand { get; set; }
        public AsyncRelayCommand OpenSideMenuCommand { get; set; }
        public AsyncRelayCommand CloseSideMenuCommand { get; set; }

        public IAsyncRelayCommand OpenNotificationCenterCommand { get; }

        /// <summary>
        /// Route name passed to NavigateToAsync when the notification center is opened.
        /// </summary>
        public const string NotificationCenter = "NotificationCenter";

        private int notificationsCount;
        public int NotificationsCount
        {
            get => notificationsCount;
            set => SetProperty(ref notificationsCount, value);
        }
        private bool isVisibleNotificationsIcon;
        public bool IsVisibleNotificationsIcon
        {
            get => isVisibleNotificationsIcon;
            set => SetProperty(ref isVisibleNotificationsIcon, value);
        }

        public WKViewModelBase()
        {
            // The logger category is the runtime type, so log entries carry the derived view
            // model's name; ServiceHost must be set up before any view model is built, or these
            // lookups fail in the constructor.
            Logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType());

            NavigationService = ServiceHost.Services.Resolve<NavigationService>();
            IdentityService = ServiceHost.Services.Resolve<IIdentityService>();
            LocalizationService = ServiceHost.Services.Resolve<ILocalizationService>();
            TranslationService = ServiceHost.Services.Resolve<ITranslationService>();
            
            LogoutCommand = new AsyncRelayCommand(LogoutAsync);
            BackButtonCommand = new AsyncRelayCommand(BackButtonPressedAsync);
            OpenNotificationCenterCommand = new AsyncRelayCommand(OpenNotificationCenterAsync);
        }

        protected Task LogoutAsync()
        {
            return NavigationService.NavigateToAsync("/logout");
        }

        /// <summary>
        /// Messenger registrations are dropped before navigating back, so a page that is leaving
        /// stops receiving messages even when OnBackButtonPressedAsync is overridden.
        /// </summary>
        private async Task BackButtonPressedAsync()
        {
            UnregisterAllMessages();

            await OnBackButtonPressedAsync();
        }
        protected virtual Task OnOpenGlobalSearchAsync()
        {
            return Task.CompletedTask;
        }
        protected virtual async Task OpenNotificationCenterAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await NavigationService.NavigateToAsync(NotificationCenter);
            });
        }

        public void UnregisterAllMessages()
        {
            // UnregisterAll removes this recipient from every channel and token of the default
            // WeakReferenceMessenger, not only from one message type.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        public virtual Task OnBackButtonPressedAsync()
        {
            return NavigationService.GoBackAsync();
        }

        protected HttpClient CreateHttpClient()
        {
            // Each call returns a new HttpClient for the named client "kleos" from
            // IHttpClientFactory, so callers get that name's registered configuration.
            return ServiceHost.SystemServices.GetService<IHttpClientFactory>()
                .CreateClient("kleos");
        }
        public virtual void OnActivating(object parameter)
        {
        }
        public virtual void OnEntered(object parameter)
        {

        }
        /// <summary>
        /// Base behaviour on close only hides the shell; overrides should call this to keep that
        /// reset.
        /// </summary>
        public virtual void OnClosed()
        {
            IsEnableShell = false;
        }

        public Task ShowTranslatedErrorAsync(Exception error, string titleKey, bool goBack = false)
        {
            // A blank titleKey falls back to the generic error title; the message is the
            // exception's own Message, and passing the exception on lets the type-based
            // replacement in ShowErrorAsync still apply.
            var title = !string.IsNullOrWhiteSpace(titleKey) ? TranslationService.GetString(titleKey) : TranslationService.GetString("General.UnexpectedErrorTitle", "Unexpected error");

            return ShowErrorAsync(error,title, goBack);
        }
          protected Task ShowTranslatedErrorAsync(string messageKey, Exception error, bool goBack = false)
        {
            // The explicit null for titleKey makes this call bind to the four-argument overload
            // below, so the default title is used.
            return ShowTranslatedErrorAsync(messageKey,null,error,goBack);
        }
        protected Task ShowTranslatedErrorAsync(string messageKey, string titleKey=null, Exception error = null, bool goBack = false)
        {
            var title = !string.IsNullOrWhiteSpace(titleKey) ? TranslationService.GetString(titleKey) : TranslationService.GetString("General.UnexpectedErrorTitle", "Unexpected error");
            // Unlike the title, the message key has no fallback text here.
            var message = TranslationService.GetString(messageKey);

            return ShowErrorAsync(message, title, error, goBack);
        }
        public Task ShowErrorAsync(Exception error, string title = null, bool goBack = false)
        {
            // Uses the exception's Message as the text to log and show, unless the type mapping
            // below replaces it.
            return ShowErrorAsync(error.Message, title, error, goBack);
        }
        protected Task ShowErrorAsync(string message,Exception error = null, bool goBack = false)
        {
            return ShowErrorAsync(message, null, error, goBack);
        }

        protected async Task ShowErrorAsync(string message, string title = null, Exception error = null, bool goBack = false)
        {
            if (error != null)
            {
                // Logging comes before the mapping below, so the log keeps the caller's message
                // even when the alert shows generic text.
                Logger.LogError(error, message); // all exceptions are logged with a log level of Error
            }
            else
            {
                Logger.LogWarning(message); // when there is not exception then is just a validation error
            }

            bool showAlert = true;
            bool logout = false;

            // The checks run in order and only the first match applies; an exception of any other
            // type keeps the title and message passed in.
            if (error is TaskCanceledException)
            {
                title = TranslationService.GetString("General.TaskCanceledTitle", "Error");
                message = TranslationService.GetString("General.TaskCanceledMessage", "Task Canceled");
            }
            else if((error is HttpRequestException) || (error is JsonException))
            {
                title = TranslationService.GetString("General.UnexpectedErrorTitle", "Error");
                message = TranslationService.GetString("General.UnexpectedServerErrorMessage", "Unexpected Server Error");
            }
            else if (error is ApiException apiException)
            {
                // A 401 shows no alert and logs out. Any other status whose error message contains
                // the marker text keeps the caller's title and message, because the branch below
                // is skipped; with no Error or no Message the marker test is not true, so that
                // branch is taken.
                if (apiException.StatusCode == HttpStatusCode.Unauthorized)
                {
                    showAlert = false;
                    logout = true;
                }
                else if (apiException.StatusCode == HttpStatusCode.InternalServerError || apiException.Error?.Message?.ContainsIgnoreCase("WKUserFriendlyException") != true)
                {   
                    /*
                    * server errors are not concatenated; instead aren replaced by "Unexpected server error" 
                    * to avoid exit information of the server like sql exceptions
                    */

                    title = TranslationService.GetString("General.UnexpectedErrorTitle", "Error");
                    // The server message is shown only when it is present and does not contain the
                    // marker text and the status is not 500; otherwise the generic server error text
                    // is used. Details, when present and the status is not 500, are appended in
                    // parentheses, for example "Invalid date (field: start)".
                    var newMessage = apiException.StatusCode != HttpStatusCode.InternalServerError && !string.IsNullOrWhiteSpace(apiException.Error?.Message) && !apiException.Error.Message.ContainsIgnoreCase("WKUserFriendlyException") ? apiException.Error.Message : TranslationService.GetString("General.UnexpectedServerErrorMessage", "Unexpected Server Error");

                    // Example: a 500 whose message reads as an SQL error shows only the generic
                    // server text, and its details are not appended because of the status check
                    // below.
                    message = newMessage;

                    if (apiException.StatusCode != HttpStatusCode.InternalServerError && !string.IsNullOrWhiteSpace(apiException.Error?.Details))
                    {
                        message += " (" + apiException.Error.Details + ")";
                    }
                }
            }

            if (showAlert)
            {
                // The title can still be null here when the caller gave none and no branch set
                // one, so a translated fallback is used.
                await Application.Current.MainPage.DisplayAlert(title ?? TranslationService.GetString("General.UnexpectedErrorTitle", "Unexpected Server Error"), message, "OK");
            }

            // Logout wins over goBack: after a 401 the caller's goBack flag is ignored.
            if (logout)
            {
                await LogoutAsync();
            }
            else if (goBack)
            {
                await NavigationService.GoBackAsync();
            }
        }
        protected Type GetModelType(string modelName)
        {
            // A model instance is resolved by its registered name only so that its runtime type
            // can be read; each call resolves it again.
            var model = ServiceHost.Services.Resolve<WKModelBase>(modelName);
            return model.GetType();
        }

        /// <summary>
        /// Runs one load at a time: if IsBusy is already set, the call returns at once and the
        /// function is never run, so a second tap or refresh during a load is dropped. With clear
        /// set, the skeleton is shown again and isLoaded reset, as on a first load. The flags are
        /// reset in a finally block, so a throwing function does not leave the screen busy.
        /// </summary>
        protected async Task ExecuteAsync(Func<Task> function, bool clear = false, bool hasSpinner = true)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            // IsSearching follows IsBusy for the whole run and is cleared in the finally block.
            IsSearching = true;

            if (hasSpinner)
            {
                // With hasSpinner false the spinner flag is left as it is both before and after
                // the call, so the caller keeps control of it.
                IsSpinnerVisible = hasSpinner;
            }

            if (clear)
            {
                isLoaded = false;
                IsSkeletonVisible = true;
            }

            try
            {
                await function.Invoke();
                // The short delay runs only when the function finishes without throwing; an
                // exception skips it and goes straight to the finally block, then propagates to
                // the caller.
                await Task.Delay(100);
            }
            finally
            {
                // These run even when the function threw, so a failed load still marks the page as
                // loaded and hides the skeleton.
                isLoaded = true;
                IsFirstStart = false;
                IsSkeletonVisible = false;
                IsSearching = false;

                if (hasSpinner)
                {
                    IsSpinnerVisible = false;
                }

                // IsBusy is cleared last, so a new ExecuteAsync call cannot start until every
                // other flag has been reset.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Unlike ExecuteAsync, this does not check or set IsBusy, so calls can overlap and do not
        /// block each other.
        /// </summary>
        protected async Task ExecuteWithLoadingAsync(Func<Task> function)
        {
            IsSpinnerVisible = true;
            // The delay comes before the function, giving the spinner time to appear before the
            // work starts.
            await Task.Delay(100);
            await function.Invoke();
            IsSpinnerVisible = false;
        }

        /// <summary>
        /// Does nothing by default; derived view models override it.
        /// </summary>
        public virtual async Task ManagePushNotificationsSettingsAsync()
        {
            await Task.CompletedTask;
        }
        
        public async Task<bool> HandlerPushNotificationDataAsync(object s, FirebasePushNotificationDataEventArgs p, bool isAppOpened, bool showAlert)
        {
            // Both event-argument overloads pass only the Data dictionary on; a null argument
            // becomes null data, which the dictionary overload treats as nothing to do.
            return await HandlerPushNotificationDataAsync(s, p?.Data, isAppOpened, showAlert);
        }
        public async Task<bool> HandlerPushNotificationDataAsync(object s, FirebasePushNotificationResponseEventArgs p, bool isAppOpened, bool showAlert = false)
        {
            return await HandlerPushNotificationDataAsync(s, p?.Data, isAppOpened, showAlert);
        }
        public async Task<bool> HandlerPushNotificationDataAsync(object s, System.Collections.Generic.IDictionary<string, object> data, bool isAppOpened, bool showAlert)
        {
            // Stays false only when the body throws; empty or null data, a closed app or a
            // declined alert all still return true.
            bool isDone = false;
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    if (data != null && data.Count > 0)
                    {
                        // The payload is stored in the static NotificationService before any
                        // routing, so HandlerPushNotificationAsync reads it from there rather than
                        // taking it as a parameter.
                        NotificationService.SetPushNotification(s, data, isAppOpened);
                        // When the app is not open the data is only stored, and
                        // HandlerPushNotificationAsync is left for a later call.
                        if (isAppOpened)
                        {
                            if (showAlert)
                            {
                                // DisplayAlert returns true for the "OPEN" button; on "cancel" the
                                // stored data is kept and not routed.
                                if (await Application.Current.MainPage.DisplayAlert(NotificationService.PushTitle, NotificationService.PushBody, "OPEN", "cancel"))
                                {
                                    await HandlerPushNotificationAsync();
                                }
                            }
                            else
                            {
                                await HandlerPushNotificationAsync();
                            }
                        }
                    }
                    isDone = true;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, ex.Message);
                }
            });

            return isDone;
        }
        public async Task<bool> HandlerPushNotificationAsync()
        {
            // Returns false without clearing anything when no notification is stored.
            if (NotificationService.ExistsNotification() == false)
            {
                return false;
            }

            // The area is matched case-insensitively through ToLower; a null area goes to the
            // default case.
            switch (NotificationService.PushArea?.ToLower())
            {
                case "followups":
                    {
                        var response = await HandlerFollowUpPushNotificationDataAsync(NotificationService.PushCorrelationId, NotificationService.PushContentId);
                        // Stored data is cleared after the handler finishes on every path, so one
                        // notification is routed at most once.
                        NotificationService.CleanData();
                        return response;
                    }
                case "events":
                    {
                        var response = await HandlerEventPushNotificationDataAsync(NotificationService.PushCorrelationId, NotificationService.PushContentId);
                        NotificationService.CleanData();
                        return response;
                    }
                default:
                    {
                        // An unknown area is discarded and reported as not handled.
                        NotificationService.CleanData();
                        return false;
                    }
            }
        }
        /// <summary>
        /// Default handlers do nothing and report success; derived view models override them to act
        /// on the correlation and content ids.
        /// </summary>
        public virtual async Task<bool> HandlerFollowUpPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            await Task.CompletedTask;
            return true;
        }
        public virtual async Task<bool> HandlerEventPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            await Task.CompletedTask;
            return true;
        }

    }
}
