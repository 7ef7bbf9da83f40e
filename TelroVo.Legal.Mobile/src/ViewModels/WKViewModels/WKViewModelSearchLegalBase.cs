/*
 * Opens the target of a tapped push notification on top of the shared search base, whose load and
 * selection hooks do nothing here. The follow-up handler reads the content id as a document id. It
 * fetches the document's info and, when a preview exists, saves it, shows it and dismisses the
 * notification by correlation id. The event handler loads an appointment form and, when linked,
 * its case, then navigates to AppointmentHearingForm. Both handlers show the spinner while
 * working, and log and alert on any exception.
 */
namespace TelroVo.Legal.Mobile.ViewModels.WKViewModels
{
    using System;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using Microsoft.Toolkit.Mvvm.Input;

    using Xamarin.Forms;

    using TelroVo.Core.Mobile.Abstractions;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
    using TelroVo.Legal.Mobile.Models.Calendar;
    using TelroVo.Core.Mobile.Abstractions.ViewModels;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.NavigationParameters;
    using TelroVo.Legal.Mobile.Services;

    public class WKViewModelSearchLegalBase : WKViewModelSearchBase
    {
        #region All
        #region Private delegates

        #endregion
        #region Public properties

        #endregion
        #region Public commands

        #endregion
        #region Public events

        #endregion
        #region Private fields

        #endregion
        #endregion


        #region Private properties

        #endregion
        #region Public indexers

        #endregion
        #region Private fields

        #endregion
        #region Private methods
        #endregion

        #region Protected properties

        #endregion

        #region Protected methods

        /// <summary>
        /// The load hook is overridden to do nothing; awaiting a completed task only satisfies the
        /// async signature.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await Task.CompletedTask;
        }

        protected override Task OnSelectedItemAsync(object item)
        {
            return Task.CompletedTask;
        }
        #endregion

        #region Public methods

        public WKViewModelSearchLegalBase()
        {
        }
        #endregion


        /// <summary>
        /// Returns false only when an exception is caught. A non-numeric pushContentId or a
        /// document without a preview still returns true. For example, "42" becomes documentId 42,
        /// while "abc" skips all the work.
        /// </summary>
        public override async Task<bool> HandlerFollowUpPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            try
            {
                IsSpinnerVisible = true;

                if (long.TryParse(pushContentId, out long documentId))
                {
                    var documentService = ServiceHost.Services.Resolve<DocumentService>();
                    var caseService = ServiceHost.Services.Resolve<CaseService>();
                    var notificationService = ServiceHost.Services.Resolve<NotificationService>();

                    Document document = await documentService.GetDocumentInfoAsync(documentId);

                    if (document.IsPreviewAvailable)
                    {
                        var file = await caseService.SavePreviewAsync(document);

                        // On iOS the saved file goes to the in-app PdfViewer page; on other
                        // platforms IPlatformService.OpenPdfAsync opens it.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            await NavigationService.NavigateToAsync("PdfViewer", file);
                        }
                        else
                        {
                            await ServiceHost.Services.Resolve<IPlatformService>().OpenPdfAsync(file);
                        }

                        // The notification is dismissed only after its preview was opened. Without
                        // a preview it stays, and the user gets the warning alert instead.
                        await notificationService.DismissNotificationAsync(pushCorrelationId);
                    }
                    else
                    {
                        var title = TranslationService.GetString("General.Warning", "Warning");
                        var message = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                        var cancel = TranslationService.GetString("Generic.Ok", "Ok");
                        await Application.Current.MainPage.DisplayAlert(
                        title: title,
                            message: message,
                            cancel: cancel);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the lookup, save, navigation or dismissal lands here. Each
                // localized string has an English fallback.
                Logger.LogError(ex, ex.Message);

                var title = TranslationService.GetString("General.Warning", "Warning");
                var message = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                var cancel = TranslationService.GetString("Generic.Ok", "Ok");
                await Application.Current.MainPage.DisplayAlert(
                    title: title,
                    message: message,
                    cancel: cancel);

                IsSpinnerVisible = false;

                return false;
            }
            finally
            {
                IsSpinnerVisible = false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same spinner and error pattern as the follow-up handler. The parsed id goes to
        /// GetAppointmentFormAsync, and a non-numeric id returns true with nothing opened.
        /// </summary>
        public override async Task<bool> HandlerEventPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            try
            {
                IsSpinnerVisible = true;

                if (long.TryParse(pushContentId, out long notificationId))
                {
                    var appointmentService = ServiceHost.Services.Resolve<AppointmentService>();
                    var caseService = ServiceHost.Services.Resolve<CaseService>();
                    var notificationService = ServiceHost.Services.Resolve<NotificationService>();

                    var vm = await appointmentService.GetAppointmentFormAsync(notificationId);
                    Case @case = null;
                    // A null CaseId compares false with 0, so .Value is read only when a case id
                    // is present; otherwise the form opens with a null case.
                    if (vm != null && vm.CaseId > 0)
                    {
                        @case = await caseService.GetCaseAsync(vm.CaseId.Value, false);
                    }

                    // If vm is null or EventCategoryType has no value, this line throws, and the
                    // catch block logs it and shows the warning.
                    await NavigationService.NavigateToAsync(@"AppointmentHearingForm", new AppointmentHearingNavigationParameters((WKCalendarCategory)vm.EventCategoryType.Value, @case, vm.Id));

                    // Dismissal follows navigation, so a failed navigation leaves the notification
                    // in place.
                    await notificationService.DismissNotificationAsync(pushCorrelationId);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);

                var title = TranslationService.GetString("General.Warning", "Warning");
                var message = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                var cancel = TranslationService.GetString("Generic.Ok", "Ok");
                await Application.Current.MainPage.DisplayAlert(
                    title: title,
                    message: message,
                    cancel: cancel);

                IsSpinnerVisible = false;

                return false;
            }
            finally
            {
                IsSpinnerVisible = false;
            }

            return true;
        }
    }
}
