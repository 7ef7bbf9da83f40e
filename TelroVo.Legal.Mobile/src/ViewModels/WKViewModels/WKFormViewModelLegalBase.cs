/*
 * Gives the legal app's form view models shared handling for tapped push notifications. A
 * follow-up notification's content id is read as a document id, and that document's preview is
 * shown. An event notification's content id is read as a calendar entry id, and its appointment
 * form is opened. Both handlers resolve their services from ServiceHost on each call and show the
 * spinner while they work. They dismiss the notification by its correlation id only after the
 * content is shown. Any exception becomes a logged error, a translated warning alert and a false
 * result.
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
    /// Holds no state of its own; derived forms inherit both notification handlers and an empty
    /// validation set.
    /// </summary>
    public class WKFormViewModelLegalBase : WKFormViewModelBase
    {
        #region Public Methods

        /// <summary>
        /// Registers no validation rules, so a form deriving from this class validates nothing
        /// unless it overrides this again.
        /// </summary>
        public override void AddValidations()
        {
        }

        #endregion

        #region Public Constructors

        public WKFormViewModelLegalBase() : base()
        {
        }

        #endregion

        /// <summary>
        /// Returns false only when an exception is caught. A content id that is not a 64-bit
        /// integer, such as "abc", skips all work and still returns true. A document without a
        /// preview also returns true, after its warning is shown.
        /// </summary>
        public override async Task<bool> HandlerFollowUpPushNotificationDataAsync(string pushCorrelationId, string pushContentId)
        {
            try
            {
                // The spinner is shown first, and the finally block hides it on every exit,
                // including the early return after a preview is opened.
                IsSpinnerVisible = true;
                //if there is a pushContentId we are going to try to get the Document associated and present it
                if (Int64.TryParse(pushContentId, out var documentId))
                {
                    //Init Services requested
                    var documentService = ServiceHost.Services.Resolve<DocumentService>();
                    var caseService = ServiceHost.Services.Resolve<CaseService>();
                    var notificationService = ServiceHost.Services.Resolve<NotificationService>();

                    var document = await documentService.GetDocumentInfoAsync(documentId);

                    // Only a previewable document is saved and opened; otherwise execution falls
                    // through to the warning alert below.
                    if (document.IsPreviewAvailable)
                    {
                        // The viewer receives only the saved path, so the preview must be written
                        // before either platform branch runs.
                        var pathSaved = await caseService.SavePreviewAsync(document);

                        // iOS shows the file in the app's PdfViewer page, while other platforms
                        // hand the path to the platform service to open.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            await NavigationService.NavigateToAsync("PdfViewer", pathSaved);
                        }
                        else
                        {
                            await ServiceHost.Services.Resolve<Core.Mobile.Abstractions.Services.Interfaces.IPlatformService>().OpenPdfAsync(pathSaved);
                        }

                        // Dismissed only once the preview has opened; if opening throws, the
                        // notification stays and the catch path returns false.
                        await notificationService.DismissNotificationAsync(pushCorrelationId);

                        return true;
                    }

                    // Reached when the document has no preview; the user is warned, yet the method
                    // returns true because nothing threw.
                    string warningTitle = TranslationService.GetString("General.Warning", "Warning");
                    string warningMessage = TranslationService.GetString("Notification.ContentsCannotBeViewed", "The contents of the notification cannot be viewed");
                    var okTranslation = TranslationService.GetString("Generic.Ok", "Ok");
                    await Application.Current.MainPage.DisplayAlert(warningTitle, warningMessage, okTranslation);
                }

            }
            catch (Exception ex)
            {
                // Logs the exception, then shows the same translated warning as the no-preview
                // case before reporting failure.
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
        /// when the id does not parse or the form opened, and false when anything threw.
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
                    // A case is loaded only for a positive CaseId; a null, zero or negative id
                    // leaves caseItem null, so the form opens with no filing selected.
                    if (appointment?.CaseId != null && appointment.CaseId > 0)
                    {
                        caseItem = await caseService.GetCaseAsync(appointment.CaseId.Value);
                    }

                    // EventCategoryType must hold a value: the null-forgiving operator only
                    // silences the compiler, and .Value on an empty nullable throws
                    // InvalidOperationException, which the catch turns into a false result.
                    await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(
                           (WKCalendarCategory)appointment.EventCategoryType!.Value,
                           filingSelected: caseItem,
                           appointmentId: appointment.Id));


                    // Dismissed only after navigation returns, so a failed navigation leaves the
                    // notification in place.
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
