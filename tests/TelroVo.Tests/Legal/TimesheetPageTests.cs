/*
 * Opens the timesheet form on stored timesheet 7 against canned server answers and checks the
 * totals, the item list, read-only states, validation and the save paths. Each test fixes a
 * signed-in user whose currency sign is €. It sets the invariant culture so numbers print with a
 * dot, and the same helper serves the initialise and fee-table routes every time. Optional
 * arguments vary one field of that answer per test. Dispose swaps the identity service back to one
 * with no user, so later test classes do not inherit the signed-in one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;

namespace TelroVo.Tests
{
    /// <summary>
    /// The rules that TimesheetFormPage binds: the form is opened on a stored timesheet, as
    /// TimesheetPage opens it, by a signed-in user whose currency sign the totals carry.
    /// </summary>
    [Collection(AppCollection.Name)]
    public sealed class TimesheetPageTests : IDisposable
    {
        // 135 minutes at 120 an hour, 3 units at 50 and a flat 80: 270 + 150 + 80.
        private const string Items =
            "{\"billingItemTypeName\":\"Hours\",\"billingCategoryKind\":3,\"rateExternal\":120,\"quantity\":135}," +
            "{\"billingItemTypeName\":\"Copies\",\"billingCategoryKind\":1,\"rateExternal\":50,\"quantity\":3}," +
            "{\"billingItemTypeName\":\"Filing\",\"billingCategoryKind\":2,\"amountExternal\":80}";

        /// <summary>
        /// The user registered here is id 3, the same id as the default owner in the form's answer.
        /// </summary>
        public TimesheetPageTests()
        {
            AppFixture.Server.Reset();
            ServiceHost.Services.Register<IIdentityService>(new TestIdentityService(new UserInformation { IdentityId = 3, CurrencySign = "€" }));
        }

        public void Dispose() => ServiceHost.Services.Register<IIdentityService>(new TestIdentityService(null));

        /// <summary>
        /// Default status 2 opens an editable timesheet, and the owner answer is identity 3; the
        /// JSON is assembled by interpolation, hence the doubled braces.
        /// </summary>
        private static async Task<TimesheetFormViewModel> OpenAsync(string items = Items, string timeFormat = "0", string owner = "{\"id\":3}", bool locked = false, int status = 2)
        {
            // Invariant culture makes amounts and decimal hours format as "500.00" and "2.25"
            // whatever the machine's culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            AppFixture.Server.Answer("POST TimesheetModule/TimesheetForm_InitializeTimesheetForm",
                "{\"success\":true,\"result\":{\"timesheetTypes\":[{\"id\":1,\"name\":\"Meeting\"}]," +
                "\"billingItemTypes\":[{\"id\":20,\"name\":\"Travel\",\"kindId\":1},{\"id\":21,\"name\":\"Taxi\",\"kindId\":2}]," +
                $"\"timesheetOptions\":[{{\"key\":\"KeyTimeFormat\",\"value\":\"{timeFormat}\"}}],\"timesheetIdentity\":{owner}," +
                $"\"timesheet\":{{\"id\":7,\"timesheetTypeId\":1,\"description\":\"Meeting\",\"recordingDateTime\":\"2026-03-05T10:00:00\",\"feeTableCode\":\"STD\",\"timesheetStatus\":{status},\"billingItems\":[{items}]}}}}}}");
            AppFixture.Server.Answer("GET TimesheetModule/TimesheetForm_GetFeeTables",
                "{\"success\":true,\"result\":[{\"id\":1,\"code\":\"STD\",\"feeTableName\":\"Standard\",\"active\":true,\"validTo\":\"2099-01-01T00:00:00\"}]}");
            // Entering is not awaited, so the helper waits, up to about two seconds, while the
            // form is busy.
            var form = ServiceHost.Services.Resolve<TimesheetFormViewModel>();
            form.OnEntered(new TimesheetNavigationParameters(7, locked, true));
            for (var i = 0; i < 100 && form.IsBusy; i++)
            {
                await Task.Delay(20);
            }
            return form;
        }

        /// <summary>
        /// Bodies of every request to the route, in the order they were sent.
        /// </summary>
        private static string[] Sent(string route) => AppFixture.Server.Requests.Where(r => r.Request.RequestUri.AbsolutePath.EndsWith(route)).Select(r => r.Body).ToArray();

        [Fact]
        public async Task TotalsAddEveryKindOfItemAndShowTheTimeInTheUsersFormat()
        {
            // With time format "1" the 135 minutes show as hours and minutes, 2:15; the default
            // "0" gives decimal hours, 2.25.
            var form = await OpenAsync(timeFormat: "1");

            Assert.Equal("2:15 h", form.TimesheetDuration);
            // 270 for the hours, 150 for the copies and the flat 80 add up to 500.
            Assert.Equal("€ 500.00", form.TimesheetAmount);
        }

        [Fact]
        public async Task EditingAnItemsTimeRecalculatesItsAmountAndTheTotals()
        {
            var form = await OpenAsync();
            Assert.Equal("2.25 h", form.TimesheetDuration);

            // 1.5 h at 120 is 180; adding 150 and 80 gives a total of 410.
            form.BillingItemsSource[0].DecimalTimeQuantity = 1.5;
            await form.PropertyFormsChangedCommand.ExecuteAsync(null);

            Assert.Equal(180, form.BillingItemsSource[0].AmountExternal);
            Assert.Equal("1.50 h", form.TimesheetDuration);
            Assert.Equal("€ 410.00", form.TimesheetAmount);
        }

        [Fact]
        public async Task OnlyFiveItemsAreShownButAllAreCountedAndARemovedOneIsReplaced()
        {
            var flat = "{\"billingItemTypeName\":\"Filing\",\"billingCategoryKind\":2,\"amountExternal\":10}";
            // Seven flat items of 10 each: five are shown, yet all seven count in "5/7" and in the
            // total of 70.
            var form = await OpenAsync(items: string.Join(",", Enumerable.Repeat(flat, 7)));

            Assert.Equal(5, form.BillingItemsSource.Count);
            Assert.Equal("5/7", form.CountBillingItems);
            Assert.Equal("Timesheet.MoreBillingItems 2", form.MoreBillingItems);
            Assert.Equal("€ 70.00", form.TimesheetAmount);
            // With more items than are shown, the add button is hidden.
            Assert.False(form.IsVisibleAddButton);

            // Removing a shown item pulls a hidden one into view: still 5 shown, 6 in all, total
            // 60, and the "more" label switches to its singular key.
            await form.RemoveBillingItemCommand.ExecuteAsync(form.BillingItemsSource[0]);

            Assert.Equal(5, form.BillingItemsSource.Count);
            Assert.Equal("5/6", form.CountBillingItems);
            Assert.Equal("Timesheet.MoreBillingItem 1", form.MoreBillingItems);
            Assert.Equal("€ 60.00", form.TimesheetAmount);
        }

        [Fact]
        public async Task LockedOrBilledTimesheetIsReadOnlyWithItsReason()
        {
            // Locked together with status 1 gives the locked message, so the lock is reported
            // before the billed state.
            var lockedAndBilled = await OpenAsync(locked: true, status: 1);

            Assert.False(lockedAndBilled.IsEditMode);
            Assert.False(lockedAndBilled.IsVisibleAddButton);
            Assert.Equal("Timesheet.LockedMessage {0}", lockedAndBilled.WarningMessage);

            // Status 1 alone is reported as billed, and the form is read-only either way.
            var billed = await OpenAsync(status: 1);

            Assert.False(billed.IsEditMode);
            Assert.Equal("Timesheet.BilledMessage {0}", billed.WarningMessage);
        }

        [Fact]
        public async Task TimesheetNeedsAnOwner()
        {
            // With no owner the save stops: the owner error is set and the form scrolls to the
            // owner combo box.
            var form = await OpenAsync(owner: "null");

            await form.SaveCommand.ExecuteAsync(null);

            Assert.Equal("General.MandatoryField {0}", form.ErrorOwnerMessage);
            Assert.Equal("OwnerComboBoxSelection", form.SelectedScrollKey);
            Assert.Empty(Sent("TimesheetForm_UpdateTimesheet"));
        }

        [Fact]
        public async Task HoursOverTheCaseCapAreSavedOnlyOnceConfirmed()
        {
            var form = await OpenAsync();
            // The server accepts the request but answers with error code 1, which the form treats
            // as the case hour cap being exceeded.
            AppFixture.Server.Answer("PUT TimesheetModule/TimesheetForm_UpdateTimesheet", "{\"success\":true,\"result\":{\"success\":false,\"errorCode\":1}}");

            await form.SaveCommand.ExecuteAsync(null);

            Assert.True(form.IsCapOnHourOpened);
            // The first attempt does not force the cap; confirming sends a second update with the
            // force flag set.
            Assert.Contains("\"forceCaseBudgetExceeds\":false", Sent("TimesheetForm_UpdateTimesheet").Single());

            AppFixture.Server.Answer("PUT TimesheetModule/TimesheetForm_UpdateTimesheet", "{\"success\":true,\"result\":{\"success\":true,\"timesheetId\":7}}");
            await form.ConfirmCreateTimesheetCapOnHourExceed.ExecuteAsync(null);

            Assert.Contains("\"forceCaseBudgetExceeds\":true", Sent("TimesheetForm_UpdateTimesheet").Last());
            // The confirmed save sends the recording date in the server's zone once, as the first did.
            string Recorded(string body) => System.Text.RegularExpressions.Regex.Match(body, "\"recordingDateTime\":\"[^\"]*\"").Value;
            Assert.Equal(Recorded(Sent("TimesheetForm_UpdateTimesheet").First()), Recorded(Sent("TimesheetForm_UpdateTimesheet").Last()));
        }

        [Fact]
        public async Task AddMenuOffersFeesAndExpensesApartAndAddsTheChosenTypePricedByTheServer()
        {
            var form = await OpenAsync();
            AppFixture.Server.Answer("POST TimesheetModule/TimesheetForm_CalculateBillingItemRates",
                "{\"success\":true,\"result\":{\"id\":7,\"billingItems\":[{\"billingItemTypeName\":\"Taxi\",\"billingCategoryKind\":2,\"amountExternal\":25}]}}");

            // Item types of kind 1 are listed as fees and kind 2 as expenses.
            Assert.Equal("Travel", form.FeesMenuItems.Single().Name);
            Assert.Equal("Taxi", form.ExpensesMenuItems.Single().Name);

            await form.AddBillingItemCommand.ExecuteAsync(null);
            Assert.True(form.IsOpenedAddMenu);
            // Choosing Taxi closes the menu and asks the server for rates with type 21; the priced
            // item of 25 is added.
            await form.SelectedAddMenuItemCommand.ExecuteAsync(form.ExpensesMenuItems.Single());

            Assert.False(form.IsOpenedAddMenu);
            Assert.Equal("Taxi", form.BillingItemsSource.Last().BillingItemTypeName);
            // Four items are within the five shown, so the count has no "/total" part; 500 plus 25
            // gives 525.
            Assert.Equal("4", form.CountBillingItems);
            Assert.Equal("€ 525.00", form.TimesheetAmount);
            Assert.Contains("\"billingItemTypeId\":21", Sent("TimesheetForm_CalculateBillingItemRates").Single());
        }

    }
}
