/*
 * Exercises the appointment, task, follow-up and document form view models against
 * AppFixture.Server, the route-table handler. Each test runs on a fresh class instance whose
 * constructor clears the server's routes and recorded requests, registers canned JSON answers for
 * the routes the form calls, resolves the view model from the container, and enters it with
 * navigation parameters through EnterAsync. It then changes fields, runs commands, and checks
 * validation state, error texts, alerts or the bodies the server received. Error texts appear as
 * translation keys followed by " {0}", because AppFixture's KeyTranslationService answers each key
 * that way. Tests in one xUnit collection run one after another, which the shared static server
 * and container rely on.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;

namespace TelroVo.Tests
{
    /// <summary>
    /// The rules that AppointmentHearingFormPage and TaskFormPage bind: each form is opened on a
    /// stored item, as the calendar and the case pages open them, and edited through its fields.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class FormPagesTests
    {
        /// <summary>
        /// Matches the startDate of the canned appointment in OpenAppointmentAsync, which runs one
        /// hour, so expected times are computed from it.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2026, 3, 5, 10, 0, 0);

        /// <summary>
        /// xUnit builds a new instance for each test, so this clears routes and requests before
        /// every test and Updated only sees the current test's requests.
        /// </summary>
        public FormPagesTests() => AppFixture.Server.Reset();

        private static async Task EnterAsync(WKViewModelBase form, object parameter)
        {
            // OnEntered starts the form's loading without awaiting it, so the loop that follows
            // polls IsBusy.
            form.OnEntered(parameter);
            // Polls every 20 ms for at most 100 rounds, about two seconds; if the form is still
            // busy after that, the test carries on anyway.
            for (var i = 0; i < 100 && form.IsBusy; i++)
            {
                await Task.Delay(20);
            }
            // One more pause after the loop, so the form is never inspected in the same instant
            // that IsBusy dropped.
            await Task.Delay(20);
        }

        private static async Task<AppointmentHearingFormViewModel> OpenAppointmentAsync(string owner = "{\"id\":3}")
        {
            // The owner text is spliced into the JSON as it stands, so the default gives an owner
            // with id 3 and "null" gives none; doubled braces in the interpolated parts are
            // literal braces.
            AppFixture.Server.Answer("POST CalendarModule/AppointmentForm_InitializeAppointmentForm",
                "{\"success\":true,\"result\":{\"appointment\":{\"id\":5,\"type\":1,\"subject\":\"Hearing\",\"startDate\":\"2026-03-05T10:00:00\"," +
                "\"endDate\":\"2026-03-05T11:00:00\",\"allDay\":false,\"reminder\":0,\"idColor\":1,\"participants\":[]}," +
                $"\"appointmentOwner\":{owner},\"activiyTypes\":[{{\"id\":1,\"type\":{{\"id\":1,\"description\":\"Hearing\"}}}}],\"availableColors\":[{{\"id\":1,\"hex\":\"#FF0000\"}}]}}}}");
            // A successful default update answer means any save that passes validation shows up in
            // the recorded requests.
            AppFixture.Server.Answer("PUT CalendarModule/AppointmentForm_Update", "{\"success\":true}");
            var form = ServiceHost.Services.Resolve<AppointmentHearingFormViewModel>();
            // The appointment id 5 matches the id in the canned answer.
            await EnterAsync(form, new AppointmentHearingNavigationParameters(WKCalendarCategory.Hearing, appointmentId: 5));
            return form;
        }

        /// <summary>The message of the alert that the action shows, on an app whose page is shown as on the phone (so that its alerts go out).</summary>
        private async Task<string> AlertOfAsync(Func<Task> action)
        {
            string message = null;
            // Starting the app and giving it headless children provides the shown page that alerts
            // are sent from.
            Xamarin.Forms.Platform.Android.Headless.Children(TestApp.Start());
            // DisplayAlert's task only completes through SetResult, so without it the awaited
            // action would never finish; if several alerts show, only the last message is kept.
            Xamarin.Forms.MessagingCenter.Subscribe<Xamarin.Forms.Page, Xamarin.Forms.Internals.AlertArguments>(this, Xamarin.Forms.Page.AlertSignalName, (_, alert) =>
            {
                message = alert.Message;
                alert.SetResult(true);
            });
            await action();
            // Unsubscribing lets later tests' alerts go elsewhere; it is skipped if the action
            // throws.
            Xamarin.Forms.MessagingCenter.Unsubscribe<Xamarin.Forms.Page, Xamarin.Forms.Internals.AlertArguments>(this, Xamarin.Forms.Page.AlertSignalName);
            return message;
        }

        /// <summary>
        /// Matches by path suffix over every recorded request, whatever its method or the status it
        /// was answered with.
        /// </summary>
        private static bool Updated(string route) => AppFixture.Server.Requests.Any(r => r.Request.RequestUri.AbsolutePath.EndsWith(route));

        [Fact]
        public async Task AppointmentFormRefusesAnEndBeforeTheStart()
        {
            var form = await OpenAppointmentAsync();

            // An end of 09:00 against the 10:00 start; the 100 ms pause gives the field's change
            // handling time to run before saving.
            form.EndTimeOnly.Value = Start.AddHours(-1);
            await Task.Delay(100);
            await form.SaveCommand.ExecuteAsync(null);

            Assert.False(form.EndTimeOnly.IsValid);
            Assert.Contains("General.ErrorValidationEndTimeBeforeStartTime {0}", form.EndTimeOnly.Errors);
            Assert.False(Updated("AppointmentForm_Update"));

            // An end of 12:00 is after the start, so validation passes and the update goes out.
            form.EndTimeOnly.Value = Start.AddHours(2);
            await Task.Delay(100);
            await form.SaveCommand.ExecuteAsync(null);

            Assert.True(form.EndTimeOnly.IsValid);
            Assert.True(Updated("AppointmentForm_Update"));
        }

        [Fact]
        public async Task AppointmentFormSendsItsDatesInTheServersTimeZone()
        {
            var form = await OpenAppointmentAsync();

            await form.SaveCommand.ExecuteAsync(null);

            // Start is read as local time and converted to the Rome zone; when the machine's zone
            // is Rome, the expected strings equal the canned 10:00 and 11:00.
            var rome = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(Start, DateTimeKind.Local), TimeZoneInfo.FindSystemTimeZoneById("Europe/Rome"));
            var body = AppFixture.Server.Requests.Single(r => r.Request.RequestUri.AbsolutePath.EndsWith("AppointmentForm_Update")).Body;
            // The expected text stops after the seconds without a closing quote, so any fraction
            // or offset the form appends still matches.
            Assert.Contains($"\"startDate\":\"{rome:yyyy-MM-ddTHH:mm:ss}", body);
            Assert.Contains($"\"endDate\":\"{rome.AddHours(1):yyyy-MM-ddTHH:mm:ss}", body);
        }

        [Fact]
        public async Task AForbiddenUpdateOpensTheNotAuthorisedPopup()
        {
            var form = await OpenAppointmentAsync();
            // Replaces the success answer registered by OpenAppointmentAsync, so only this save
            // meets the 403.
            AppFixture.Server.Answer("PUT CalendarModule/AppointmentForm_Update", "{\"success\":false,\"error\":{\"code\":403,\"message\":\"Forbidden\"}}", System.Net.HttpStatusCode.Forbidden);

            await form.SaveCommand.ExecuteAsync(null);

            Assert.True(form.IsOpenedNotAuthorized);
        }

        [Fact]
        public async Task AFailedUpdateShowsNoServerDetailAndItsRetrySendsTheSameDates()
        {
            var form = await OpenAppointmentAsync();
            // The answer carries exception text in its message, which the alert must not show.
            AppFixture.Server.Answer("PUT CalendarModule/AppointmentForm_Update", "{\"success\":false,\"error\":{\"message\":\"SqlException: deadlock\"}}", System.Net.HttpStatusCode.InternalServerError);

            // The retry answer is registered only after the failed save has finished.
            var message = await AlertOfAsync(() => form.SaveCommand.ExecuteAsync(null));
            AppFixture.Server.Answer("PUT CalendarModule/AppointmentForm_Update", "{\"success\":true}");
            await form.SaveCommand.ExecuteAsync(null);

            Assert.Equal("General.UnexpectedServerErrorMessage {0}", message);
            var sent = AppFixture.Server.Requests.Where(r => r.Request.RequestUri.AbsolutePath.EndsWith("AppointmentForm_Update")).Select(r => r.Body).ToArray();
            // Exactly two update bodies are expected; if the failed save sent nothing, indexing
            // sent[1] throws. Equal bodies show the failure left the dates unchanged.
            Assert.Equal(sent[0], sent[1]);
        }

        [Fact]
        public async Task MovingTheStartToAnotherDayMovesTheEndWithIt()
        {
            var form = await OpenAppointmentAsync();

            // Moving the start day on by one carries the end along while keeping the one-hour
            // length, so the end lands at 11:00 on the following day.
            form.StartDateOnly.Value = Start.Date.AddDays(1);
            await Task.Delay(100);

            Assert.Equal(Start.Date.AddDays(1), form.EndDateOnly.Value?.Date);
            Assert.Equal(Start.AddDays(1).AddHours(1), form.EndTimeOnly.Value);
        }

        [Fact]
        public async Task AppointmentFormRefusesAnEndMoreThanThirtyDaysAfterTheStart()
        {
            var form = await OpenAppointmentAsync();

            // 31 days after the start goes past the 30-day span the test name gives as the limit.
            form.EndDateOnly.Value = Start.AddDays(31);
            await Task.Delay(100);
            await form.SaveCommand.ExecuteAsync(null);

            Assert.False(form.EndDateOnly.IsValid);
            Assert.False(Updated("AppointmentForm_Update"));
        }

        [Fact]
        public async Task AppointmentFormNeedsAnOwner()
        {
            var form = await OpenAppointmentAsync(owner: "null");

            await form.SaveCommand.ExecuteAsync(null);

            Assert.Equal("General.MandatoryField {0}", form.ErrorOwnerMessage);
            Assert.False(Updated("AppointmentForm_Update"));
        }

        [Fact]
        public async Task AllDaySpansTheWholeDaysOfTheAppointment()
        {
            var form = await OpenAppointmentAsync();

            // Turning on AllDay stretches the 10:00 to 11:00 appointment from 00:00 to 23:59:59 of
            // the same day.
            form.AllDay = true;
            await Task.Delay(100);

            Assert.Equal(new DateTime(2026, 3, 5, 0, 0, 0), form.StartDateOnly.Value);
            Assert.Equal(new DateTime(2026, 3, 5, 23, 59, 59), form.EndDateOnly.Value);
            Assert.Equal(form.EndDateOnly.Value, form.EndTimeOnly.Value);
        }

        private static async Task<TaskFormViewModel> OpenTaskAsync(WKCalendarCategory category, string owner = "{\"id\":3}")
        {
            // The canned task has a linked task whose reminder is 3 and whose due date is three
            // days before the task's; statuses 12 and 13 are the deferred and completed ones the
            // later test selects.
            AppFixture.Server.Answer("POST TaskModule/TaskForm_InitializeTaskForm",
                "{\"success\":true,\"result\":{\"task\":{\"id\":8,\"type\":{\"id\":1,\"description\":\"Filing\"},\"subject\":\"Filing\",\"dueDate\":\"2026-03-20T00:00:00\"," +
                "\"reminder\":0,\"taskStatusID\":1,\"linkedTasks\":[{\"id\":9,\"reminder\":3,\"dueDate\":\"2026-03-17T00:00:00\"}]}," +
                $"\"taskOwner\":{owner},\"activiyTypes\":[{{\"id\":1,\"type\":{{\"id\":1,\"description\":\"Filing\"}}}}],\"availableColors\":[{{\"id\":1,\"hex\":\"#FF0000\"}}]," +
                "\"taskStatuses\":[{\"id\":1,\"name\":\"Open\"},{\"id\":12,\"name\":\"Deferred\"},{\"id\":13,\"name\":\"Completed\"}],\"taskPriorities\":[]}}");
            AppFixture.Server.Answer("PUT TaskModule/TaskForm_Update", "{\"success\":true}");
            var form = ServiceHost.Services.Resolve<TaskFormViewModel>();
            // The category decides which rules apply: the tests show that a task needs an owner,
            // while a deadline needs a case.
            await EnterAsync(form, new TasksNavigationParameters(category, taskId: 8));
            return form;
        }

        [Fact]
        public async Task TaskFormNeedsAnOwnerAndADeadlineACase()
        {
            var task = await OpenTaskAsync(WKCalendarCategory.Task, owner: "null");
            await task.SaveCommand.ExecuteAsync(null);

            Assert.Equal("General.MandatoryField {0}", task.ErrorOwnerMessage);
            Assert.True(string.IsNullOrEmpty(task.ErrorCaseMessage));

            var deadline = await OpenTaskAsync(WKCalendarCategory.Deadline);
            await deadline.SaveCommand.ExecuteAsync(null);

            Assert.True(string.IsNullOrEmpty(deadline.ErrorOwnerMessage));
            Assert.Equal("General.MandatoryField {0}", deadline.ErrorCaseMessage);
            // This covers both saves, since both forms post to the same route.
            Assert.False(Updated("TaskForm_Update"));
        }

        [Fact]
        public async Task ANewTaskWithoutACaseTakesTheOwnerGroupThatTheServerProposes()
        {
            // A new task with id 0 and no owner, where the server offers the group with id 5; no
            // update route is answered, because this test never saves.
            AppFixture.Server.Answer("POST TaskModule/TaskForm_InitializeTaskForm", "{\"success\":true,\"result\":{\"task\":{\"id\":0,\"taskStatusID\":1}," +
                "\"taskGroup\":{\"id\":5,\"name\":\"Team contenzioso\"},\"availableColors\":[{\"id\":1,\"hex\":\"#FF0000\"}],\"taskStatuses\":[{\"id\":1,\"name\":\"Open\"}]}}");
            var form = ServiceHost.Services.Resolve<TaskFormViewModel>();

            await EnterAsync(form, new TasksNavigationParameters(WKCalendarCategory.Task));

            Assert.Null(form.OwnerComboBoxSelection.OfficeMember);
            Assert.Equal(5, form.OwnerComboBoxSelection.OfficeMemberGroup.Id);
        }

        [Fact]
        public async Task DeferredOrCompletedTaskNeedsItsDate()
        {
            var form = await OpenTaskAsync(WKCalendarCategory.Task);
            // The date is cleared first so the status change alone decides whether saving is
            // refused.
            form.FulfilmentDate.Value = null;

            form.SelectedStatus = form.TaskStatuses.Single(s => s.Id == 13);
            await form.SaveCommand.ExecuteAsync(null);

            Assert.True(form.IsDateStatusVisibile);
            Assert.Equal("Task.CompletionDate {0}", form.LabelDateStatus);
            Assert.False(form.FulfilmentDate.IsValid);
            Assert.False(Updated("TaskForm_Update"));

            // Going back to the Open status hides the date field and drops its requirement, so the
            // empty date now validates.
            form.SelectedStatus = form.TaskStatuses.Single(s => s.Id == 1);

            Assert.False(form.IsDateStatusVisibile);
            Assert.True(form.FulfilmentDate.Validate());
        }

        [Fact]
        public async Task DeadlineLinkedTasksFollowItsDueDate()
        {
            var form = await OpenTaskAsync(WKCalendarCategory.Deadline);

            // The linked task starts three days before the deadline, and after the due date moves
            // it is again three days before the new one.
            form.DueDate.Value = new DateTime(2026, 4, 10);

            Assert.Equal(new DateTime(2026, 4, 7), form.LinkedTasks.Single().DueDate);
        }

        [Fact]
        public async Task FollowUpFormEditsTheStoredFollowUpOfItsDocument()
        {
            AppFixture.Server.Answer("GET DocumentModule/FollowUpForm_GetInitData", "{\"success\":true,\"result\":{\"actions\":[{\"id\":1,\"name\":\"revisionare\"}," +
                "{\"id\":2,\"name\":\"firmare\"}],\"followUp\":{\"id\":4,\"actionId\":2,\"actionDescription\":\"firmare\",\"comment\":\"Entro venerdì\"," +
                "\"performer\":{\"id\":2,\"firstName\":\"Luca\",\"lastName\":\"Ferri\",\"colorHex\":\"#007AC3\"},\"urgent\":true}}}");
            AppFixture.Server.Answer("POST DocumentModule/FollowUpForm_SaveFollowUp", "{\"success\":true}");
            var form = ServiceHost.Services.Resolve<NewFollowUpViewModel>();
            // FollowUpId 4 with HasFollowUp set makes the form load the stored follow-up rather
            // than start a new one, hence the edit title.
            await EnterAsync(form, new FollowUpNavigationParameter(new Document { Id = 7, FollowUpId = 4, HasFollowUp = true }, new Case { Id = 1 }));

            Assert.Equal("Case.Document.EditFollowUp {0}", form.Title);
            Assert.Equal("Entro venerdì", form.Comment);
            Assert.True(form.Urgent);
            Assert.False(form.IsOfficeMemberEditedMode);
            // Only the second menu item is selected, matching the stored actionId 2.
            Assert.Equal(new[] { false, true }, form.MenuItems.Select(item => item.Selected));

            form.Comment = "Da firmare oggi";
            await form.SaveFollowUpCommand.ExecuteAsync(null);

            var body = AppFixture.Server.Requests.Single(r => r.Request.RequestUri.AbsolutePath.EndsWith("FollowUpForm_SaveFollowUp")).Body;
            Assert.Contains("\"id\":4", body);
            Assert.Contains("\"actionId\":2", body);
            // The performer object from the answer is sent back as just its id, and documentId
            // comes from the navigation parameter's document, not from the init answer.
            Assert.Contains("\"performerId\":2", body);
            Assert.Contains("\"documentId\":7", body);
            Assert.Contains("\"comment\":\"Da firmare oggi\"", body);
        }

        [Fact]
        public async Task DocumentPropertiesNeedOwnerCaseAndFolderUnlessCheckedOutAndAnEmailsTitleIsNotRequired()
        {
            // Doubled braces are literal in string.Format; {0} is the extension and {1} the
            // checkedOut flag.
            const string Properties = "{{\"success\":true,\"result\":{{\"documentProperties\":{{\"id\":7,\"title\":\"\",\"extension\":\"{0}\",\"checkedOut\":{1}}}}}}}";
            AppFixture.Server.Answer("GET DocumentModule/DocumentsCommon_GetDocumentProperties", string.Format(Properties, ".eml", "true"));
            var checkedOutEmail = ServiceHost.Services.Resolve<DocumentPropertiesFormViewModel>();
            await EnterAsync(checkedOutEmail, new DocumentPropertiesFormNavigationParameters(7));
            await checkedOutEmail.SaveCommand.ExecuteAsync(null);

            Assert.False(checkedOutEmail.IsTitleRequired);
            Assert.True(checkedOutEmail.IsTitleReadOnly);
            Assert.True(string.IsNullOrEmpty(checkedOutEmail.ErrorOwnerMessage));
            Assert.True(string.IsNullOrEmpty(checkedOutEmail.ErrorCaseMessage));
            // The checked-out email still needs its folder, even though owner and case are not
            // required.
            Assert.Equal("General.MandatoryField {0}", checkedOutEmail.ErrorPathMessage);

            AppFixture.Server.Answer("GET DocumentModule/DocumentsCommon_GetDocumentProperties", string.Format(Properties, ".pdf", "false"));
            var document = ServiceHost.Services.Resolve<DocumentPropertiesFormViewModel>();
            await EnterAsync(document, new DocumentPropertiesFormNavigationParameters(7));
            await document.SaveCommand.ExecuteAsync(null);

            Assert.True(document.IsTitleRequired);
            Assert.Equal("General.MandatoryField {0}", document.ErrorOwnerMessage);
            Assert.Equal("General.MandatoryField {0}", document.ErrorCaseMessage);
            Assert.False(Updated("DocumentsCommon_UpdateDocumentProperties"));
        }

        [Fact]
        public async Task DocumentPropertiesTheServerForbidsAreNotShown()
        {
            AppFixture.Server.Answer("GET DocumentModule/DocumentsCommon_GetDocumentProperties", "{\"success\":false}", System.Net.HttpStatusCode.Forbidden);
            var form = ServiceHost.Services.Resolve<DocumentPropertiesFormViewModel>();

            var warned = await AlertOfAsync(() => EnterAsync(form, new DocumentPropertiesFormNavigationParameters(7)));

            // The alert text is exactly "Forbidden", without the " {0}" slot the translation
            // service would append to a key.
            Assert.Equal("Forbidden", warned);
            // TitleObject stays null, so nothing from the refused answer is shown.
            Assert.Null(form.TitleObject);
        }

        [Fact]
        public async Task DocumentUploadRefusesAFileOverTheSessionsSizeLimit()
        {
            // A session that names no limit may import 40 MB at a time.
            ServiceHost.Services.Register<IIdentityService>(new TestIdentityService(new TelroVo.Core.Mobile.Abstractions.Models.Remote.UserInformation()));
            // A random folder under the temp path keeps the file name fixed, since the expected
            // alert contains it.
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "scansione.pdf");
            using (var large = File.Create(file))
            {
                // SetLength gives 41 MB, 42,991,616 bytes, without writing content; that is over
                // the 40 MB, 41,943,040 bytes, a session without a limit may import.
                large.SetLength(41L * 1024 * 1024);
            }
            // Only ".exe" is forbidden, so the pdf gets past the extension check.
            AppFixture.Server.Answer("GET WKServiceCore/GetForbiddenFileExtensions", "{\"success\":true,\"result\":[\".exe\"]}");
            var form = ServiceHost.Services.Resolve<DocumentFormViewModel>();
            await EnterAsync(form, new DocumentFormNavigationParameters(new Xamarin.Essentials.FileResult(file), new Case { Id = 1 }));
            // Selects a folder so that the path field is filled before saving.
            form.PathComboBoxSelection.Selected = new FolderAndDocument { Id = 2, Name = "Atti" };

            var warned = await AlertOfAsync(() => form.SaveCommand.ExecuteAsync(null));
            // Puts back the identity service AppFixture registers, before the asserts, so a
            // failing assert does not leave the empty session in place for later tests.
            ServiceHost.Services.Register<IIdentityService>(new TestIdentityService(null));

            // The form puts the file name into the slot that the translation service appends.
            Assert.Equal("File.UploadMaxSizeErrorDescription scansione.pdf", warned);
            Assert.False(Updated("DocumentsCommon_Upload"));
        }
    }
}
