/*
 * Drives a notification center screen. It keeps a per-area filter and loads notifications page by
 * page through the notification service. A tapped notification becomes navigation to a case, a
 * document preview or a calendar form. The list, its total and the notification count are owned by
 * the shared notification service, so this view model mostly issues calls and raises change events
 * for values it does not hold. On entry it first builds the filter list from the notification
 * settings and then loads the first page; later pages come from LoadMoreNotificationsCommand.
 * Opening a document or an appointment or hearing dismisses the notification afterwards, and each
 * dismissal refreshes the count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class NotificationCenterViewModel : WKViewModelMenuSearchBase
    {
        private readonly IPlatformService platformService;
        private readonly DocumentService documentService;

        /// <summary>
        /// Starts at -1 and is set back to -1 before a filter reload. LoadNotificationsAsync sets
        /// it to 5 when the search reports true and to -1 otherwise.
        /// </summary>
        private int remainingItemsNotificationsThreshold = -1;
        private bool visibleNotifications;
        private bool notificationsFiltered;
        private bool visibleFilterNotifications;
        /// <summary>
        /// Snapshot of the selection taken when the filter panel opens. Closing the panel without
        /// applying restores SelectedNotificationsFilter from it.
        /// </summary>
        private ItemFilter<AreaNotificationType> newSelectedNotificationsFilter;

        /// <summary>
        /// Live selection edited while the filter panel is open. Its Value is passed to every
        /// search and dismiss-all call, so it must be set before LoadNotificationsAsync runs;
        /// SetFiltersDataViewAsync does that.
        /// </summary>
        private ItemFilter<AreaNotificationType> selectedNotificationsFilter;

        public bool VisibleNotifications
        {
            get => visibleNotifications;
            set => SetProperty(ref visibleNotifications, value);
        }

        /// <summary>
        /// Exposes the service's collection directly. Items added or removed by the service show up
        /// here without copying.
        /// </summary>
        public ObservableCollection<Notification> Notifications => notificationService.Notifications;

        public IAsyncRelayCommand LoadMoreNotificationsCommand { get; }

        /// <summary>
        /// Read through from the service, so it raises no change event of its own. Code that may
        /// alter the total calls OnPropertyChanged for it by hand.
        /// </summary>
        public int NotificationsTotalCount => notificationService.TotalNotifications;


        public int RemainingItemsNotificationsThreshold
        {
            get => remainingItemsNotificationsThreshold;
            set => SetProperty(ref remainingItemsNotificationsThreshold, value);
        }

        public bool NotificationsFiltered
        {
            get => notificationsFiltered;
            set=> SetProperty(ref notificationsFiltered, value);
        }

        public bool VisibleFilterNotifications
        {
            get => visibleFilterNotifications;
            set => SetProperty(ref visibleFilterNotifications, value);
        }

        /// <summary>
        /// Holds the applied area filter as a removable entry, or nothing when All is applied.
        /// </summary>
        public ObservableCollection<ItemFilter> SelectedFiltersNotifications { get; set; } =
            new ObservableCollection<ItemFilter>();

        /// <summary>
        /// Rebuilt by SetFiltersDataViewAsync. The All entry is always at index 0, which the
        /// reset-to-first code relies on.
        /// </summary>
        public ObservableCollection<ItemFilter<AreaNotificationType>> NotificationsFilter { get; set; } =
            new ObservableCollection<ItemFilter<AreaNotificationType>>();

        public ItemFilter<AreaNotificationType> SelectedNotificationsFilter
        {
            get => selectedNotificationsFilter;
            set => SetProperty(ref selectedNotificationsFilter, value);
        }

        public IAsyncRelayCommand ShowFiltersNotificationsCommand { get; }

        public IAsyncRelayCommand HiddenFiltersNotificationsCommand { get; }

        public IAsyncRelayCommand SetFiltersNotificationsCommand { get; }

        public IAsyncRelayCommand<ItemFilter> RemoveFilterNotificationsCommand { get; }

        public IAsyncRelayCommand OpenNotificationCommand { get; }

        public IAsyncRelayCommand DismissAllNotificationsCommand { get; }
        public IAsyncRelayCommand<Notification> DismissNotificationCommand { get; }
        public IAsyncRelayCommand<Notification> OpenCaseCommand { get; }
        public IAsyncRelayCommand<Notification> OpenDocumentPreviewCommand { get; }
        public IAsyncRelayCommand<Notification> OpenEditAppointmentHearingCommand { get; }
        public IAsyncRelayCommand<Notification> OpenEditTaskDeadlineCommand { get; }

        public NotificationCenterViewModel(CaseService caseService, IPlatformService platformService,
            IAuthorizationService authorizationService, NotificationService notificationService,
            DocumentService documentService) : base(authorizationService, caseService, notificationService,
            platformService)
        {
            this.platformService = platformService;
            this.documentService = documentService;

            // Loads the next page: clear is false, so the service appends to the current results.
            LoadMoreNotificationsCommand = new AsyncRelayCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    await LoadNotificationsAsync(false);
                });
            });

            OpenNotificationCommand = new AsyncRelayCommand<Notification>(OpenNotificationAsync);

            // Showing and hiding both go through SetVisibleFiltersNotificationsAsync, so panel
            // visibility and the snapshot/restore of the selection change together.
            ShowFiltersNotificationsCommand = new AsyncRelayCommand((async () =>
            {
                await SetVisibleFiltersNotificationsAsync(true);
            }));

            HiddenFiltersNotificationsCommand = new AsyncRelayCommand((async () =>
            {
                await SetVisibleFiltersNotificationsAsync(false);
            }));

            SetFiltersNotificationsCommand = new AsyncRelayCommand(SetFiltersNotificationsAsync);

            RemoveFilterNotificationsCommand =
                new AsyncRelayCommand<ItemFilter>(RemoveFilterNotificationsAsync);
            
            DismissAllNotificationsCommand = new AsyncRelayCommand(OnDismissAllNotificationsAsync);
            DismissNotificationCommand = new AsyncRelayCommand<Notification>(OnDismissNotificationAsync);
            OpenCaseCommand = new AsyncRelayCommand<Notification>(OpenCaseAsync);
            OpenDocumentPreviewCommand = new AsyncRelayCommand<Notification>(OpenDocumentPreviewAsync);
            OpenEditAppointmentHearingCommand = new AsyncRelayCommand<Notification>(OpenEditAppointmentHearingAsync);
            OpenEditTaskDeadlineCommand = new AsyncRelayCommand<Notification>(OpenEditTaskDeadlineAsync);
        }

        #region notifications

        private Task OpenNotificationAsync(Notification arg)
        {
            return Task.CompletedTask;
        }

        private async Task RemoveFilterNotificationsAsync(ItemFilter filter)
        {
            SelectedFiltersNotifications.Remove(filter);

            // Only the typed area filter has a default to fall back to. Removing it resets the
            // selection to the All entry at index 0 before the list is reloaded from scratch.
            if (filter is ItemFilter<AreaNotificationType>)
            {
                SelectedNotificationsFilter = NotificationsFilter.ElementAt(0);
            }

            await LoadNotificationsAsync(true);
        }

        private void CheckFilterNotificationsIsSet()
        {
            // True for any selected area other than All.
            NotificationsFiltered = SelectedNotificationsFilter.Value != AreaNotificationType.All;
        }

        private async Task SetFiltersNotificationsAsync()
        {
            CheckFilterNotificationsIsSet();

            // Turns the incremental-load threshold off before the cleared reload. The reload then
            // sets it to 5 or -1 from the search result.
            RemainingItemsNotificationsThreshold = -1;

            SelectedFiltersNotifications.Clear();
            if (SelectedNotificationsFilter.Value != AreaNotificationType.All)
            {
                SelectedFiltersNotifications.Add(SelectedNotificationsFilter);
            }

            // Closes the panel by setting the flag directly instead of through
            // SetVisibleFiltersNotificationsAsync(false). That keeps the applied selection rather
            // than restoring the snapshot.
            VisibleFilterNotifications = false;

            await LoadNotificationsAsync(true);
        }

        private async Task SetFiltersDataViewAsync()
        {
            try
            {
                // Loads NotificationSettings, whose FollowUp and Events flags decide which areas
                // are offered below. Settings that are still null count as false.
                await GetSettingsAsync();

                NotificationsFilter.Clear();

                NotificationsFilter.Add(new ItemFilter<AreaNotificationType>()
                {
                    Value = AreaNotificationType.All, Description = TranslationService.GetString("AreaNotificationType.All")
                });

                if (NotificationSettings?.FollowUp ?? false)
                {                    
                    NotificationsFilter.Add(new ItemFilter<AreaNotificationType>()
                    {
                        Value = AreaNotificationType.FollowUps,
                        Description = TranslationService.GetString("AreaNotificationType.FollowUps")
                    });
                }

                if (NotificationSettings?.Events ?? false)
                {
                    NotificationsFilter.Add(new ItemFilter<AreaNotificationType>()
                    {
                        Value = AreaNotificationType.Events,
                        Description = TranslationService.GetString("AreaNotificationType.Events")
                    });
                }

                // The collection instance is kept and only its contents are replaced. An explicit
                // change event is raised so bindings that read the whole property refresh.
                OnPropertyChanged(nameof(NotificationsFilter));

                if (SelectedNotificationsFilter == null)
                {
                    SelectedNotificationsFilter = NotificationsFilter.ElementAt(0);
                }
                else
                {
                    // The list now holds new ItemFilter instances, so the previous selection is
                    // matched by Value rather than by reference. Example: Events was selected and
                    // the Events setting is now off. The list becomes [All, FollowUps], no match
                    // is found, and the selection falls back to All.
                    var currentSelected = NotificationsFilter.ToList().Find(it =>
                        it.Value == SelectedNotificationsFilter.Value);

                    if (currentSelected != null)
                    {
                        SelectedNotificationsFilter = currentSelected;
                    }
                    else
                    {
                        SelectedNotificationsFilter = NotificationsFilter.ElementAt(0);
                    }
                }

                // Keeps the snapshot in step so a later cancel restores this selection and not a
                // stale instance from before the rebuild.
                newSelectedNotificationsFilter = SelectedNotificationsFilter;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        private Task SetVisibleFiltersNotificationsAsync(bool isVisible)
        {
            VisibleFilterNotifications = isVisible;

            if (isVisible)
            {
                // Opening records the current selection; closing without applying writes it back,
                // undoing picker changes.
                newSelectedNotificationsFilter = SelectedNotificationsFilter;
            }
            else
            {
                SelectedNotificationsFilter = newSelectedNotificationsFilter;
            }

            return Task.CompletedTask;
        }

        private async Task LoadNotificationsAsync(bool clear = false)
        {
            try
            {
                // The spinner shows only when appending a page to an existing list outside search
                // mode. Cleared reloads and searches rely on other loading indicators.
                if (NotificationsTotalCount > 0 && !ShowSearchBar && !clear)
                {
                    IsSpinnerVisible = true;
                }

                NotificationsCount = await notificationService.GetCountNotificationsAsync();

                // A true result from the service enables loading more items when the list gets
                // within 5 of its end. A false result sets -1, which stops further page requests.
                if (await notificationService.SearchNotificationsAsync(SearchText, SelectedNotificationsFilter.Value,
                    clear))
                {
                    RemainingItemsNotificationsThreshold = 5;
                }
                else
                {
                    RemainingItemsNotificationsThreshold = -1;
                }

                OnPropertyChanged(nameof(NotificationsTotalCount));
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                // Runs on success and on error, so a failed page load never leaves the spinner on.
                IsSpinnerVisible = false;
            }
        }

        /// <summary>
        /// Declared async void as an override, so every exception is caught here and shown instead
        /// of escaping to the caller.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            try
            {
                base.OnEntered(parameter);

                // The count is refreshed on every entry, even when the loaded list is kept.
                NotificationsCount = await notificationService.GetCountNotificationsAsync();

                // With the search bar hidden, a previous load is discarded and the screen always
                // reloads. With the search bar shown and data already loaded, the current results
                // are kept.
                if (!ShowSearchBar && isLoaded)
                {
                    isLoaded = false;
                }

                if (isLoaded)
                    return;

                await Task.Delay(100);

                // The filter list must be built before the load, because LoadNotificationsAsync
                // reads SelectedNotificationsFilter.Value.
                await ExecuteAsync(async () =>
                    {
                        await SetFiltersDataViewAsync();
                        await LoadNotificationsAsync(true);
                    },
                    true);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                // Also runs after the early return above, so the shell is re-enabled on every
                // path.
                IsEnableShell = true;
            }
        }

        protected override Task OnSelectedItemAsync(object obj)
        {
            return Task.CompletedTask;
        }

        private async Task OnDismissAllNotificationsAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                RemainingItemsNotificationsThreshold = -1;
                // Dismisses only within the selected area, then re-reads the count and the total.
                await notificationService.DismissAllNotificationsAsync(SelectedNotificationsFilter.Value);
                NotificationsCount = await notificationService.GetCountNotificationsAsync();

                OnPropertyChanged(nameof(NotificationsTotalCount));
            });
        }

        private async Task OnDismissNotificationAsync(Notification arg)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await notificationService.DismissNotificationAsync(arg);

                var notificationsCount = await notificationService.GetCountNotificationsAsync();
                NotificationsCount = notificationsCount;
                OnPropertyChanged(nameof(NotificationsTotalCount));
            });
        }

        private async Task OpenCaseAsync(Notification arg)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    // Picks the case id from the part of the notification that matches its type.
                    // Other types give 0, and missing links give null; neither passes the check
                    // below, so nothing happens.
                    long? caseId = arg.NotificationType switch
                    {
                        NotificationType.FollowUp => arg?.FollowUp?.CaseId,
                        NotificationType.Appointment => arg?.Event?.Reminder?.CaseId,
                        NotificationType.Hearing => arg?.Event?.Reminder?.CaseId,
                        _ => 0L
                    };

                    if (caseId > 0)
                    {
                        // A true result from the check stops the navigation and is kept in
                        // IsOpenedNotAuthorized for the view.
                        IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync((long)caseId, "Case", "View");

                        if (IsOpenedNotAuthorized)
                            return;

                        await Task.Delay(300);
                        await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters((long)caseId));
                    }  
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }

        private async Task OpenDocumentPreviewAsync(Notification arg)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    await Task.Delay(300);

                    // Three permission checks run in order: View, SaveAsPdf, then CopyDocTo. The
                    // first true result dismisses the notification and stops before any document
                    // data is fetched.
                    IsOpenedNotAuthorized =
                        await authorizationService.CheckAuthorizationAsync(arg.FollowUp.DocId, "Document",
                            "View");

                    if (IsOpenedNotAuthorized)
                    {
                        await OnDismissNotificationAsync(arg);
                        return;
                    }

                    IsOpenedNotAuthorized =
                        await authorizationService.CheckAuthorizationAsync(arg.FollowUp.DocId, "Document",
                            "SaveAsPdf");

                    if (IsOpenedNotAuthorized)
                    {
                        await OnDismissNotificationAsync(arg);
                        return;
                    }

                    IsOpenedNotAuthorized =
                        await authorizationService.CheckAuthorizationAsync(arg.FollowUp.DocId, "Document",
                            "CopyDocTo");

                    if (IsOpenedNotAuthorized)
                    {
                        await OnDismissNotificationAsync(arg);
                        return;
                    }

                    var document = await documentService.GetDocumentInfoAsync(arg.FollowUp.DocId);

                    // Documents without a preview report their title and extension in a translated
                    // message. The notification is then dismissed.
                    if (!document.IsPreviewAvailable)
                    {
                        var messageNotAllowed =
                            string.Format(TranslationService.GetString("Case.Document.DocumentUnavailableForPreview"),
                                document.Title, document.Extension);

                        await ShowTranslatedErrorAsync(messageNotAllowed,
                            TranslationService.GetString("Case.Document.Preview"), null, false);

                        await OnDismissNotificationAsync(arg);
                        return;
                    }

                    // Also requires the DocumentPreview entry. Its absence is treated like a
                    // failed check.
                    IsOpenedNotAuthorized = !authorizationService.Contains("DocumentPreview");

                    if (IsOpenedNotAuthorized)
                    {
                        await OnDismissNotificationAsync(arg);
                        return;
                    }

                    var maxMBSize = IdentityService.User.GetMobileMaxSizeMBPreviewFile();
                    
                    // The limit is in megabytes and the size in bytes, so it is scaled by 1048576
                    // (1024 × 1024). Example: a 10 MB limit allows up to 10,485,760 bytes.
                    if (document.Size > (maxMBSize * 1048576))
                    {
                        var messageNotAllowed =
                            string.Format(
                                TranslationService.GetString("Case.Document.DocumentTooLargeForPreview"),
                                document.Title, maxMBSize);

                        await ShowTranslatedErrorAsync(messageNotAllowed,
                            TranslationService.GetString("Case.Document.Preview"), null, false);

                        await OnDismissNotificationAsync(arg);
                        return;
                    }

                    // Writes the preview to a local file. iOS opens it on the in-app PdfViewer
                    // page; other platforms hand the path to the platform service.
                    var filepath = await caseService.SavePreviewAsync(document);

                    if (Device.RuntimePlatform == "iOS")
                    {
                        await NavigationService.NavigateToAsync("PdfViewer", filepath);
                    }
                    else
                    {
                        await platformService.OpenPdfAsync(filepath);
                    }
                    
                    // Every path that gets this far dismisses the notification, as does every
                    // early exit above. Only an exception leaves it in place.
                    await OnDismissNotificationAsync(arg);
                }
                catch (Exception ex)
                {
                    // Clears the spinner before the error is shown, in case the failure
                    // interrupted a nested call that had turned it on.
                    IsSpinnerVisible = false;
                    await ShowErrorAsync(ex);
                }
            });
        }

        private async Task OpenEditAppointmentHearingAsync(Notification arg)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    // Navigates only when the notification links a saved reminder. Without one, it
                    // still falls through to the dismissal below.
                    if (arg?.Event?.Reminder?.Id > 0)
                    {
                        // Any category other than Hearing opens the form as an appointment.
                        WKCalendarCategory categoryValue = arg.Event.Reminder.Category switch
                        {
                            TaskCategory.Appointment => WKCalendarCategory.Appointment,
                            TaskCategory.Hearing => WKCalendarCategory.Hearing,
                            _ => WKCalendarCategory.Appointment
                        };

                        // Builds a minimal case from the reminder's copied fields; a null CaseId
                        // becomes 0.
                        var caseModel = new Case
                        {
                            Id = arg.Event.Reminder.CaseId ?? 0,
                            Description = arg.Event.Reminder.CaseDescription,
                            Name = arg.Event.Reminder.CaseName,
                            Reference = arg.Event.Reminder.CaseReference
                        };

                        await Task.Delay(300);
                        await NavigationService.NavigateToAsync("AppointmentHearingForm",
                            new AppointmentHearingNavigationParameters(categoryValue, caseModel, arg?.Event?.Reminder?.Id));
                    }

                    await OnDismissNotificationAsync(arg);
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }

        private async Task OpenEditTaskDeadlineAsync(Notification arg)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await Task.Delay(300);
                await NavigationService.NavigateToAsync("TaskForm", new TasksNavigationParameters(WKCalendarCategory.Task, new Case { Title = "title case task 35956"}, 35956));
                
                // Dismisses once navigation to the task form returns, as in the appointment path.
                await OnDismissNotificationAsync(arg);
            });
        }

        /// <summary>
        /// Routes the base class's load hook to LoadNotificationsAsync and passes clear through.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await LoadNotificationsAsync(clear);
        }

        #endregion
    }
}
