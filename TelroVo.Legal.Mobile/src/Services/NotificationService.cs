/*
 * Keeps a paged, observable list of notifications fetched through ApiClient, together with a
 * server-reported total. SearchNotificationsAsync runs under an async lock: it requests the page
 * at the current counter, parses each item's JSON Body into follow-up or event detail by area
 * type, and appends the items. The clear flag restarts paging and swaps in the new page.
 * DismissNotificationAsync(Notification) and DismissAllNotificationsAsync update the local list
 * and total only after the server reports success. The remaining calls pass through to the API,
 * log any exception and return false, 0 or null instead of throwing.
 */
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Text.Json;
using TinyHelpers.Extensions;
using TinyHelpers.Threading;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Settings;
using TelroVo.Legal.Mobile.Services.Api;

namespace TelroVo.Legal.Mobile.Services;

[WKService(ServiceLifetime.Singleton)]
public class NotificationService : WKServiceBase
{
    #region Properties
    /// <summary>
    /// Replaced by the server's TotalCount on each search, decremented on a single dismiss and
    /// zeroed on clear. It can exceed Notifications.Count because items with a blank Body are never
    /// added.
    /// </summary>
    public int TotalNotifications { get; set; }

    public ObservableCollection<Notification> Notifications { get; } = new ObservableCollection<Notification>();
    #endregion

    #region Fields
    /// <summary>
    /// Page size for searches, read from ItemsForPagination.
    /// </summary>
    private int notificationsItemsForPage
    {
        get
        {
            return ItemsForPagination;
        }
    }


    /// <summary>
    /// Zero-based index of the next page to request. Only a search with clear resets it;
    /// ClearNotifications leaves it as is.
    /// </summary>
    private int notificationsCurrentPage;
    /// <summary>
    /// Serializes searches so two concurrent calls cannot request the same page index or interleave
    /// their additions to Notifications.
    /// </summary>
    private readonly AsyncLock loadNotificationsLock = new AsyncLock();
    #endregion

    #region Lifecycle
    public NotificationService()
    {
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Search notifications with the specified full text filter
    /// </summary>
    /// <param name="fullTextFilter"></param>
    /// <param name="filter"></param>
    /// <param name="clear"></param>
    /// <returns></returns>
    public async Task<Boolean> SearchNotificationsAsync(String fullTextFilter, AreaNotificationType filter, Boolean clear = false)
    {
        try
        {
            using (await loadNotificationsLock.LockAsync())
            {
                // If needed, clear notifications collection
                if (clear == true)
                {
                    notificationsCurrentPage = 0;
                }

                var parameters = new Dictionary<String, String> { { "Area", filter.ToString() } };

                // The request uses the current page and the counter advances only once the page
                // has been fetched, so the next call asks for the following one; after a clear
                // the first request is page 0, then 1.
                var searchParameters = new SearchParameters(notificationsCurrentPage, notificationsItemsForPage, null, null, parameters);
                var notifications = (await ApiClient.GetInstance()
                    .SearchNotificationsAsync(searchParameters))
                    .GetPaginatedResult<Notification>();
                // Advances even when the page is empty. If the API call throws, this line is
                // skipped, so a retry asks for the same page again.
                notificationsCurrentPage++;

                if (clear == true)
                {
                    // The old list is emptied only after the new page arrives, so it stays visible
                    // during the request. If the request fails, the old items remain even though
                    // the counter was already reset to 0.
                    Notifications.Clear();
                }

                // add items to notifications collecion for info area type
                if (notifications.Items != null && notifications.Items.Count() > 0)
                {

                    notifications.Items.First().IsFirstItem = true;
                    for (int i = 0; i < notifications.Items.Count(); i++)
                    {
                        Models.Notification notification = notifications.Items.ElementAt(i);
                        // An item with a blank Body is dropped entirely. For example, a page of 10
                        // with 2 blank bodies adds 8 items, while TotalNotifications still takes
                        // the server count.
                        if (!String.IsNullOrWhiteSpace(notification.Body))
                        {
                            if (notification.AreaType == AreaNotificationType.FollowUps)
                            {
                                // Malformed JSON makes Deserialize throw, which jumps to the catch
                                // and abandons the rest of the page. Items added before it stay in
                                // the list, and the counter has already advanced.
                                notification.FollowUp = JsonSerializer.Deserialize<NotificationFollowUp>(notification.Body);
                            }

                            if (notification.AreaType == AreaNotificationType.Events)
                            {
                                notification.Event = JsonSerializer.Deserialize<NotificationEvent>(notification.Body);
                            }
                            Notifications.Add(notification);
                        }

                    }

                }

                TotalNotifications = notifications.TotalCount;
                // True when the server page held any item, even ones skipped for a blank body. A
                // false result lets callers stop paging.
                return notifications.Items.Any();
            }
        }
        catch (Exception exc)
        {
            // The using block has already released the lock when control reaches here, so later
            // searches are not blocked.
            Logger.LogError(exc, exc.Message);
        }

        return false;
    }

    /// <summary>
    /// Dismiss notification
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task<Boolean> DismissNotificationAsync(Notification notification)
    {
        try
        {
            var response = await ApiClient.GetInstance().DismissNotificationAsync(notification.CorrelationID);

            // A null response or Success false counts as failure and leaves the local list and
            // total untouched.
            if (response?.Success ?? false)
            {
                if (Notifications != null)
                {
                    Notifications.Remove(notification);

                    if (Notifications.Any())
                    {
                        // Every flag is cleared before the head is set, so only the new first item
                        // stays marked after a removal.
                        Notifications?.Where(it => it.IsFirstItem).ForEach(ot => ot.IsFirstItem = false);
                        Notification first = Notifications?.First();
                        if (first != null)
                        {
                            first.IsFirstItem = true;
                        }
                    }
                    // Keeps the total from going below zero when it was already 0.
                    if (TotalNotifications > 0)
                    {
                        TotalNotifications--;
                    }
                }

                return true;
            }
 
        }
        catch (Exception exc)
        {
            Logger.LogError(exc, exc.Message);
        }

        return false;

    }

    /// <summary>
    /// Dismiss a noticiation with the specified correlationID
    /// </summary>
    /// <param name="correlationID"></param>
    /// <returns></returns>
    public async Task<Boolean> DismissNotificationAsync(String correlationID)
    {
        try
        {
            // This overload only informs the server; Notifications and TotalNotifications are not
            // changed.
            var response = await ApiClient.GetInstance().DismissNotificationAsync(correlationID);

            if (response?.Success ?? false)
            {
                return true;
            }

        }
        catch (Exception exc)
        {
            Logger.LogError(exc, exc.Message);
        }

        return false;
    }

    /// <summary>
    /// Dismiss all notifications
    /// </summary>
    /// <param name="area"></param>
    /// <returns></returns>
    public async Task<Boolean> DismissAllNotificationsAsync(AreaNotificationType area)
    {
        try
        {
            var response = await ApiClient.GetInstance().DismissAllNotificationAsync(area);
            if (response?.Success ?? false)
            {
                // The whole local collection is emptied, not only items of the given area, because
                // the area filter applies only on the server side.
                ClearNotifications();
                return true;
            }
        }
        catch (Exception exc)
        {
            Logger.LogError(exc, exc.Message);
        }

        return false;
    }

    /// <summary>
    /// Get the count of the pending notifications
    /// </summary>
    /// <returns></returns>
    public async Task<int> GetCountNotificationsAsync()
    {
        int count = 0;

        try
        {
            var response = await ApiClient.GetInstance().CountPendingNotificationsAsync();
            // On failure or an exception, count stays 0, so a result of 0 does not tell "none
            // pending" apart from an error.
            if (response?.Success == true)
            {
                count = response.Result;
            }
        }
        catch (Exception exc)
        {
            Logger.LogError(exc, exc.Message);
        }

        return count;

    }

    /// <summary>
    /// Clear notifications
    /// </summary>
    public void ClearNotifications()
    {
        // The page counter is not reset here, so a later search without clear continues from the
        // page after the last one fetched.
        Notifications?.Clear();
        TotalNotifications = 0;
    }

    /// <summary>
    /// Get Notification Settings
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<NotificationSettingsDto> GetInitializeNotificationSettingAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            var response = await ApiClient.GetInstance()
                .GetInitializeNotificationSettingAsync(cancellationToken);
            // A null response throws when Result is read; the catch logs it and the method returns
            // null.
            return response.Result;
        }
        catch (Exception exc)
        {
            Logger.LogError(exc, exc.Message);
        }

        return null;
    }

    /// <summary>
    /// Save the notification setting
    /// </summary>
    /// <param name="notificationSettings"></param>
    /// <returns></returns>
    public async Task<ApiResponse> SaveNoticationSettingsAsync(NotificationSettingsDto notificationSettings)
    {
        try
        {
            // The API response is returned as it is; null comes back only when the call throws.
            return await ApiClient.GetInstance().SaveNotificationSettingAsync(notificationSettings);
        }
        catch (Exception exc)
        {
            Logger.LogError(exc, exc.Message);
        }

        return null;
    }
    #endregion
}
