/*
 * Gives non-form view models in the legal app the same push notification handling as the form
 * base, built on WKViewModelBase instead. A follow-up notification's content id names a document
 * whose preview is saved and opened. An event notification's content id names a calendar entry
 * whose appointment form is opened. Each handler resolves services from ServiceHost, toggles
 * IsSpinnerVisible around its work and dismisses the notification only after the content appears.
 * Any exception is logged and shown as a translated warning, and false is returned.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels.WKViewModels
{
    /// <summary>
    /// Adds no fields; derived view models inherit both handlers unchanged unless they override
    /// them.
    /// </summary>
    public class WKViewModelLegalBase : WKViewModelBase
    {
        #region Public Constructors

        public WKViewModelLegalBase() : base()
        {
        }
        #endregion
                
        /// <summary>
        /// Returns false only on a caught exception. An unparseable content id, such as an empty
        /// string, does nothing and returns true. A document without a preview returns true after a
        /// warning alert.
        /// </summary>
        public override async Task<bool> HandlerFollowUpPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            try
            {
                // Turned on before parsing; the finally block turns it off on every exit,
                // including the early return after the preview opens.
                IsSpinnerVisible = true;
                //if there is a pushContentId we are going to try to get the Document associated and present it
                if (Int64.TryParse(pushContentId, out var documentId))
                {
                    //Init Services requested
                    var documentService = ServiceHost.Services.Resolve<DocumentService>();
                    var caseService = ServiceHost.Services.Resolve<CaseService>();
                    var notificationService = ServiceHost.Services.Resolve<NotificationService>();

                    // The document's info is fetched first because its IsPreviewAvailable flag
                    // decides between opening it and warning.
                    var document = await documentService.GetDocumentInfoAsync(documentId);

                    if (document.IsPreviewAvailable)
                    {
                        // The preview must be saved before either branch, since only the returned
                        // path is passed on to open it.
                        var pathSaved = await caseService.SavePreviewAsync(document);

                        // On iOS the path goes to the in-app PdfViewer page; elsewhere the
                        // platform service opens the file.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            await NavigationService.NavigateToAsync("PdfViewer", pathSaved);
                        }
                        else
                        {
                            await ServiceHost.Services.Resolve<Core.Mobile.Abstractions.Services.Interfaces.IPlatformService>().OpenPdfAsync(pathSaved);
                        }

                        // Dismissal follows a successful open, so an exception while opening
                        // leaves the notification in place and returns false.
                        await notificationService.DismissNotificationAsync(pushCorrelationId);

                        return true;
                    }

                    // No preview available: the user sees a warning, and the method still returns
                    // true because nothing threw.
                    string warningTitle = TranslationService.GetString("General.Warning", "Warning");
                    string warningMessage = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                    var okTranslation = TranslationService.GetString("Generic.Ok", "Ok");
                    await Application.Current.MainPage.DisplayAlert(warningTitle, warningMessage, okTranslation);
                }

            }
            catch (Exception ex)
            {
                // Logs the exception, then shows the same translated warning used when no preview
                // exists, and reports failure.
                Logger.LogError(ex, ex.Message);
                string warningTitle = TranslationService.GetString("General.Warning", "Warning");
                string warningMessage = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                var okTranslation = TranslationService.GetString("Generic.Ok", "Ok");
                await Application.Current.MainPage.DisplayAlert(warningTitle, warningMessage, okTranslation);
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
        /// Opens the appointment form for the calendar entry named by pushContentId. Returns true
        /// when the id does not parse or navigation finished, and false when anything threw.
        /// </summary>
        public async override Task<bool> HandlerEventPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            try
            {
                IsSpinnerVisible = true;
                //if there is a pushContentId we are going to try to get the Event associated and present it
                if (Int64.TryParse(pushContentId, out var calendarEntryId))
                {
                    var appointmentService = ServiceHost.Services.Resolve<AppointmentService>();
                    var caseService = ServiceHost.Services.Resolve<CaseService>();
                    var notificationService = ServiceHost.Services.Resolve<NotificationService>();

                    var appointment = await appointmentService.GetAppointmentFormAsync(calendarEntryId);
                    Case caseItem = null;
                    // Only a positive CaseId loads a case; null, zero or negative ids leave
                    // caseItem null, so no filing is preselected.
                    if(appointment?.CaseId != null && appointment.CaseId > 0)
                    {
                        caseItem = await caseService.GetCaseAsync(appointment.CaseId.Value);
                    }

                    // EventCategoryType must be set; .Value on an empty nullable throws
                    // InvalidOperationException despite the null-forgiving operator, and the catch
                    // then returns false.
                    await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(
                           (WKCalendarCategory)appointment.EventCategoryType!.Value,                          
                           filingSelected: caseItem,
                           appointmentId: appointment.Id));

                    
                    // Runs only after navigation completes, so a failed navigation keeps the
                    // notification.
                    await notificationService.DismissNotificationAsync(pushCorrelationId);

                }

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                string warningTitle = TranslationService.GetString("General.Warning", "Warning");
                string warningMessage = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                var okTranslation = TranslationService.GetString("Generic.Ok", "Ok");
                await Application.Current.MainPage.DisplayAlert(warningTitle, warningMessage, okTranslation);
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
