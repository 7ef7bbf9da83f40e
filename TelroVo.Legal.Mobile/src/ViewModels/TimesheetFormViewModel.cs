/*
 * Drives the form that creates or edits a single timesheet. On entry it loads an initialization
 * payload from TimesheetService, either new or by id, reads timesheet options from it and binds
 * validatable wrappers to one TimesheetFormSaveDto, which is the object sent to the server.
 * Billing items live in two collections: a full list used for totals and saving, and a bound list
 * that the bulk setters fill only up to MaxBillingItemsForTimesheets. Labels and totals are
 * rebuilt after each change. Changes of type, date, fee table or owner ask the server to
 * recalculate rates and replace the DTO with its result, unless the two stop flags are suppressing
 * this during loading. Saving checks the owner and field rules, converts the recording date to the
 * server time zone, then creates or updates, and retries with a force flag after the user confirms
 * a cap-on-hours warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Mobile.Helpers;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Timesheets;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Holds form state in fields and exposes it through SetProperty-backed properties. The
    /// constructor registers messenger handlers for the owner and case pickers, and these handlers
    /// write straight into ManagedTimesheet.
    /// </summary>
    public class TimesheetFormViewModel : TelroVo.Legal.Mobile.ViewModels.WKViewModels.WKFormViewModelLegalBase
    {
        #region Fields

        /// <summary>
        /// Every server call here goes through this service: initialization payloads, fee tables,
        /// rate calculation, create and update. It also owns the fee table collection that
        /// FeesTable exposes.
        /// </summary>
        protected readonly TimesheetService timesheetService;
        /// <summary>
        /// Supplies the current user. Its CurrencySign is used when billing items are built and in
        /// the TimesheetAmount label.
        /// </summary>
        private readonly IIdentityService identityService;

        private bool isWindowPickerShown;

        /// <summary>
        /// Set by OnLoadItemsAsync from the navigation parameters. A value that is null, zero or
        /// negative means a new timesheet is being composed, and SaveTimesheetAsync then calls
        /// create instead of update.
        /// </summary>
        protected long? timesheetId;
        /// <summary>
        /// Server payload loaded in OnLoadItemsAsync. Later steps read from it the timesheet types,
        /// billing item types and options, and, when editing, the stored timesheet together with
        /// its case and owner identity.
        /// </summary>
        protected InitializeTimesheetFormDto initializeTimesheet;

        private OfficeMemberComboBoxSelection ownerComboBoxSelection = new OfficeMemberComboBoxSelection();
        private bool IsManuallySetOwner = false;
        /// <summary>
        /// Passed to SaveTimesheetAsync as isForce. SaveForcedAsync sets it before saving and
        /// OnSaveAsync resets it after each attempt, so only the save started from the cap-on-hours
        /// confirmation is forced.
        /// </summary>
        private bool IsForced = false;
        private bool isOwenerSelectorPageOpen;
        /// <summary>
        /// A non-empty value marks the owner as invalid in OnValidateSave. The owner picker handler
        /// clears it when a member is chosen.
        /// </summary>
        private string errorOwnerMessage;

        private GenericComboBoxSelection<Case> caseComboBoxSelection = new GenericComboBoxSelection<Case>();
        private bool isCaseSelectorPageOpen;

        private IList<TimesheetTypeDto> types;
        /// <summary>
        /// Wrapper around managedTimesheet.SelectedType, created in OnLoadItemsAsync. It is null
        /// until then, so validation setup and SetDataTimesheet must run only after loading.
        /// </summary>
        protected Validatable<TimesheetTypeDto> selectedType;

        protected Validatable<FeeTableDto> selectedFeeTable;

        /// <summary>
        /// Filled by SetDataViewAddMenu with the billing item types of the Fee kind.
        /// ExpensesMenuItems receives the Expense kind the same way.
        /// </summary>
        private ObservableCollection<BillingItemTypeListDto> feesMenuItems = new ObservableCollection<BillingItemTypeListDto>();
        private string feesMenuItemsHeader;

        private ObservableCollection<BillingItemTypeListDto> expensesMenuItems = new ObservableCollection<BillingItemTypeListDto>();
        private string expensesMenuItemsHeader;
        private bool isOpenedAddMenu;
        private bool isOpenNewItemsButtonVisible;

        private bool isCapOnHourOpened;
        /// <summary>
        /// While true, CalculateTimeSheetRatesAsync returns at once. OnEntered keeps it true for
        /// the whole of OnLoadItemsAsync, so values set while the form is being filled do not reach
        /// the server.
        /// </summary>
        private bool stopCalculateTimeSheetRatesAsync;
        /// <summary>
        /// True while an existing timesheet (id above zero) is loading. It blocks rate
        /// recalculation and makes the SelectedType change callback keep the stored billing items
        /// instead of the type defaults. OnEntered clears it once loading is done.
        /// </summary>
        private bool stopWhenLoadTimesheetCalculateTimeSheetRatesAsync;

        private Validatable<string> description;

        /// <summary>
        /// Date limit for the current user, read from the timesheet options in
        /// LoadTimesheetOptionsAsync. It feeds the date rule on RecordingDate.
        /// </summary>
        private DateTime? recordingDateValidation;
        /// <summary>
        /// Read from the options. It decides whether TimesheetDuration shows hours:minutes or
        /// decimal hours, and it is passed into every billing item copy.
        /// </summary>
        private BillingTimeFormatEnum defaultTimeFormat;
        private bool blockCreationTimesheetOnArchivedCasesEnabled;

        private Validatable<DateTime?> recordingDate;

        /// <summary>
        /// The source
        /// </summary>
        private readonly ObservableCollection<TimesheetBillingItemFormSaveDto> billingItemsSourceNoUI = new ObservableCollection<TimesheetBillingItemFormSaveDto>();

        /// <summary>
        /// The source
        /// </summary>
        private ObservableCollection<TimesheetBillingItemFormSaveDto> billingItemsSource = new ObservableCollection<TimesheetBillingItemFormSaveDto>();

        /// <summary>
        /// Set only by SetMoreBillingItems, together with moreBillingItems.
        /// </summary>
        private string countBillingItems;
        private string moreBillingItems;

        /// <summary>
        /// Set only by SetDurationAmountTimesheet, which builds both this label and timesheetAmount
        /// from the full billing item list.
        /// </summary>
        private string timesheetDuration;
        private string timesheetAmount;

        /// <summary>
        /// Together with isLocked and isBilled, this flag decides IsEditMode and WarningMessage.
        /// </summary>
        private bool isArchivedCase;
        private bool isLocked;
        private bool isBilled;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the add button is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if the add button is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisibleAddButton => BillingItemsSource.Count < MaxBillingItemsForTimesheets && IsEditMode;

        /// <summary>
        /// Gets the add billing item command.
        /// </summary>
        /// <value>
        /// The add billing item command.
        /// </value>
        public IAsyncRelayCommand AddBillingItemCommand { get; }

        /// <summary>
        /// Bound to each row's remove action. The row item arrives as the parameter and is passed
        /// on to RemoveBillingItemAndCalculateTotalDuration.
        /// </summary>
        public IAsyncRelayCommand<TimesheetBillingItemFormSaveDto> RemoveBillingItemCommand { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is window picker shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is window picker shown; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindowPickerShown
        {
            get => isWindowPickerShown;
            set => SetProperty(ref isWindowPickerShown, value);
        }

        /// <summary>
        /// The picker's message handler replaces OfficeMember here. OnValidateSave treats a null
        /// OfficeMember as a missing owner.
        /// </summary>
        public OfficeMemberComboBoxSelection OwnerComboBoxSelection
        {
            get => this.ownerComboBoxSelection;
            set => this.SetProperty(ref this.ownerComboBoxSelection, value);
        }

        public bool IsOwenerSelectorPageOpen
        {
            get => this.isOwenerSelectorPageOpen;
            set => this.SetProperty(ref this.isOwenerSelectorPageOpen, value);
        }

        public string ErrorOwnerMessage
        {
            get => this.errorOwnerMessage;
            set => this.SetProperty(ref this.errorOwnerMessage, value);
        }

        /// <summary>
        /// Deselect owner
        /// </summary>
        public IAsyncRelayCommand UnselectedOwnerCommand { get; }

        /// <summary>
        /// The Id of Selected is what GetFeesTableAsync and GetFeeTableAsync send to the service.
        /// It can be preset from the navigation parameters.
        /// </summary>
        public GenericComboBoxSelection<Case> CaseComboBoxSelection
        {
            get => this.caseComboBoxSelection;
            set => this.SetProperty(ref this.caseComboBoxSelection, value);
        }

        public bool IsCaseSelectorPageOpen
        {
            get => this.isCaseSelectorPageOpen;
            set => this.SetProperty(ref this.isCaseSelectorPageOpen, value);
        }

        /// <summary>
        /// Deselect case
        /// </summary>
        public IAsyncRelayCommand UnselectedCaseCommand { get; }

        /// <summary>
        /// Comes from the initialization payload. SetDataTimesheet picks SelectedType from this
        /// list and falls back to its first entry.
        /// </summary>
        public IList<TimesheetTypeDto> Types
        {
            get => types;
            set => this.SetProperty(ref this.types, value);
        }

        /// <summary>
        /// The change callback given in OnLoadItemsAsync resets the description, the billing items
        /// and the rates to those of the chosen type.
        /// </summary>
        public Validatable<TimesheetTypeDto> SelectedType
        {
            get => this.selectedType;
            set => this.SetProperty(ref this.selectedType, value);
        }

        /// <summary>
        /// Returns the service's own FeesTableDto collection. GetFeesTableAsync ignores the result
        /// of its call, so the list shown comes only from this collection.
        /// </summary>
        public ObservableCollection<FeeTableDto> FeesTable => this.timesheetService.FeesTableDto;

        public Validatable<FeeTableDto> SelectedFeeTable
        {
            get => this.selectedFeeTable;
            set => this.SetProperty(ref this.selectedFeeTable, value);
        }

        public IAsyncRelayCommand HideAddMenuCommand { get; }

        public IAsyncRelayCommand OpenAddMenuCommand { get; }

        /// <summary>
        /// Receives the tapped menu entry as an object. Only a BillingItemTypeListDto adds an item;
        /// any other value only closes the menu.
        /// </summary>
        public IAsyncRelayCommand<object> SelectedAddMenuItemCommand { get; }

        public string FeesMenuItemsHeader
        {
            get => this.feesMenuItemsHeader;
            set => this.SetProperty(ref this.feesMenuItemsHeader, value);
        }

        public ObservableCollection<BillingItemTypeListDto> FeesMenuItems
        {
            get => this.feesMenuItems;
            set => this.SetProperty(ref this.feesMenuItems, value);
        }

        public string ExpensesMenuItemsHeader
        {
            get => this.expensesMenuItemsHeader;
            set => this.SetProperty(ref this.expensesMenuItemsHeader, value);
        }

        public ObservableCollection<BillingItemTypeListDto> ExpensesMenuItems
        {
            get => this.expensesMenuItems;
            set => this.SetProperty(ref this.expensesMenuItems, value);
        }

        public bool IsOpenedAddMenu
        {
            get => this.isOpenedAddMenu;
            set => this.SetProperty(ref this.isOpenedAddMenu, value);
        }

        public bool IsOpenNewItemsButtonVisible
        {
            get => this.isOpenNewItemsButtonVisible;
            set => this.SetProperty(ref this.isOpenNewItemsButtonVisible, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cap on hour opened.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cap on hour opened; otherwise, <c>false</c>.
        /// </value>
        public bool IsCapOnHourOpened
        {
            get => isCapOnHourOpened;
            set => SetProperty(ref isCapOnHourOpened, value);
        }

        /// <summary>
        /// Gets the command that confirms saving when the cap on hours is exceeded.
        /// </summary>
        /// <value>
        /// The confirm cap on hour exceed command.
        /// </value>
        public IAsyncRelayCommand ConfirmCreateTimesheetCapOnHourExceed { get; }

        /// <summary>
        /// This DTO is validated, sent for rate calculation and saved. Rate calculations and edit
        /// loading replace it with a new instance, so any reference taken earlier can go stale.
        /// </summary>
        public TimesheetFormSaveDto ManagedTimesheet
        {
            get => this.managedTimesheet;
            set => this.SetProperty(ref this.managedTimesheet, value);
        }

        /// <summary>
        /// Created in OnLoadItemsAsync without a change callback, so typing a description does not
        /// trigger rate recalculation.
        /// </summary>
        public Validatable<string> Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }
        /// <summary>
        /// LoadTimesheetOptionsAsync writes the backing field directly, so no change notification
        /// is raised when the options load.
        /// </summary>
        public DateTime? RecordingDateValidation
        {
            get => recordingDateValidation;
            set => SetProperty(ref recordingDateValidation, value);
        }
        /// <summary>
        /// Also written through its backing field in LoadTimesheetOptionsAsync, without
        /// notification.
        /// </summary>
        public BillingTimeFormatEnum DefaultTimeFormat
        {
            get => defaultTimeFormat;
            set => SetProperty(ref defaultTimeFormat, value);
        }

        public bool BlockCreationTimesheetOnArchivedCasesEnabled
        {
            get => blockCreationTimesheetOnArchivedCasesEnabled;
            set => SetProperty(ref blockCreationTimesheetOnArchivedCasesEnabled, value);
        }

        /// <summary>
        /// The callback passed in OnLoadItemsAsync recalculates rates whenever this wrapper reports
        /// a change.
        /// </summary>
        public Validatable<DateTime?> RecordingDate
        {
            get => recordingDate;
            set => SetProperty(ref recordingDate, value);
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public ObservableCollection<TimesheetBillingItemFormSaveDto> BillingItemsSource
        {
            get => billingItemsSource;
            set => SetProperty(ref billingItemsSource, value);
        }

        /// <summary>
        /// Gets the property forms changed command.
        /// </summary>
        /// <value>
        /// The property forms changed command.
        /// </value>
        public IAsyncRelayCommand PropertyFormsChangedCommand { get; }

        /// <summary>
        /// Gets or sets the count billing items.
        /// </summary>
        /// <value>
        /// The count billing items.
        /// </value>
        public string CountBillingItems
        {
            get => countBillingItems;
            set => SetProperty(ref countBillingItems, value);
        }

        /// <summary>
        /// Gets or sets the more billing items.
        /// </summary>
        /// <value>
        /// The more billing items.
        /// </value>
        public string MoreBillingItems
        {
            get => moreBillingItems;
            set => SetProperty(ref moreBillingItems, value);
        }

        /// <summary>
        /// Gets or sets the timesheet duration.
        /// </summary>
        /// <value>
        /// The timesheet duration.
        /// </value>
        public string TimesheetDuration
        {
            get => timesheetDuration;
            set => SetProperty(ref timesheetDuration, value);
        }

        /// <summary>
        /// Gets or sets the timesheet amount.
        /// </summary>
        /// <value>
        /// The timesheet amount.
        /// </value>
        public string TimesheetAmount
        {
            get => timesheetAmount;
            set => SetProperty(ref timesheetAmount, value);
        }

        /// <summary>
        /// Only one message is shown, with this precedence: locked, then billed, then archived
        /// case. Because the value is computed, UpdateViewEditModeFromLockedBilled refreshes it;
        /// the flag setters do not.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                if (IsLocked)
                {
                    return TranslationService.GetString("Timesheet.LockedMessage");
                }
                else if (IsBilled)
                {
                    return TranslationService.GetString("Timesheet.BilledMessage");
                }
                else if (IsArchivedCase)
                {
                    return TranslationService.GetString("Timesheet.LockedCaseArchivedMessage");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool IsArchivedCase
        {
            get => isArchivedCase;
            set => SetProperty(ref isArchivedCase, value);
        }

        public bool IsLocked
        {
            get => isLocked;
            set => SetProperty(ref isLocked, value);
        }

        public bool IsBilled
        {
            get => isBilled;
            set => SetProperty(ref isBilled, value);
        }

        /// <summary>
        /// Editing is allowed only when the timesheet is neither locked nor billed and its case is
        /// not archived. The setters of those three flags do not notify this property, so callers
        /// raise it through UpdateViewEditModeFromLockedBilled.
        /// </summary>
        public bool IsEditMode => !IsLocked && !IsBilled && !IsArchivedCase;

        /// <summary>
        /// Limits the rows the bulk setters put in BillingItemsSource and hides the add button once
        /// reached. Items past the limit stay only in the full list. For example, with 7 items, 5
        /// rows are shown, CountBillingItems reads "5/7" and the "more" text counts 2.
        /// </summary>
        public int MaxBillingItemsForTimesheets { get; set; } = 5;

        /// <summary>
        /// Initial DTO. The validatable wrappers built in OnLoadItemsAsync are bound to this field.
        /// </summary>
        protected TimesheetFormSaveDto managedTimesheet = new TimesheetFormSaveDto();
        #endregion

        #region  =================== CTors ===================

        /// <summary>
        /// Initializes a new instance of the <see cref="TimesheetFormViewModel"/> class.
        /// </summary>
        /// <param name="timesheetService">The timesheet service.</param>
        public TimesheetFormViewModel(
            TimesheetService timesheetService,
            IIdentityService identityService)
        {
            // Commands and messenger handlers are set up here. Exceptions go to ShowErrorAsync
            // without being awaited, since a constructor cannot await.
            try
            {
                this.timesheetService = timesheetService;
                this.identityService = identityService;

                this.AddBillingItemCommand = new AsyncRelayCommand(this.AddBillingItemAsync);
                this.RemoveBillingItemCommand = new AsyncRelayCommand<TimesheetBillingItemFormSaveDto>(this.RemoveBillingItemAsync);

                this.SelectedAddMenuItemCommand = new AsyncRelayCommand<object>(this.ActionSelectedAddMenuItemAsync);
                this.HideAddMenuCommand = new AsyncRelayCommand(this.HideAddMenuAsync);
                this.OpenAddMenuCommand = new AsyncRelayCommand(this.OpenAddMenuAsync);
                this.ConfirmCreateTimesheetCapOnHourExceed = new AsyncRelayCommand(this.SaveForcedAsync);

                this.PropertyFormsChangedCommand = new AsyncRelayCommand(this.SetDurationAmountTimesheetAsync);
                this.UnselectedCaseCommand = new AsyncRelayCommand(this.UnselectedCaseAsync);
                this.UnselectedOwnerCommand = new AsyncRelayCommand(this.UnselectedOwnerAsync);

                // Only messages whose IdSelector matches this form's owner picker are handled, so
                // pickers of other screens that send the same message type are ignored.
                this.Messenger.Register<OfficeMemberSelectorMessage>(this, async (r, m) =>
                {
                    var officeMemberParameterSelector = m.Value;
                    if (officeMemberParameterSelector?.IdSelector == "TimesheetForm_OfficeMember")
                    {
                        // Both the member and the group are cleared before the new member is set,
                        // so no earlier group stays selected next to it.
                        this.OwnerComboBoxSelection.OfficeMember = null;
                        this.OwnerComboBoxSelection.OfficeMemberGroup = null;
                        this.IsManuallySetOwner = true;
                        this.OwnerComboBoxSelection.OfficeMember = officeMemberParameterSelector.SelectedItem;
                        this.ErrorOwnerMessage = string.Empty;
                        // Id is cast to int to fit OwnerID. The recalculation that follows
                        // refreshes rates for the new owner.
                        this.ManagedTimesheet.OwnerID = (int)officeMemberParameterSelector.SelectedItem.Id;
                        await this.CalculateTimeSheetRatesAsync();
                    }
                });

                this.Messenger.Register<CaseSelectorMessage>(this, async (r, m) =>
                {
                    var caseParameterSelector = m.Value;
                    // Filtered by selector id in the same way as the owner handler.
                    if (caseParameterSelector?.IdSelector == "TimesheetForm_Case")
                    {
                        this.CaseComboBoxSelection.Selected = caseParameterSelector.SelectedItem;
                        this.ManagedTimesheet.CaseID = (int)caseParameterSelector.SelectedItem.Id;
                        this.ManagedTimesheet.CaseTypeId = caseParameterSelector.SelectedItem.TypeId;
                        // After the case ids change, the fee table list is reloaded first and then
                        // the selected fee table for the new case.
                        await this.GetFeesTableAsync();
                        await this.GetFeeTableAsync();
                    }
                });
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Unselected the owner asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task UnselectedOwnerAsync()
        {
            try
            {
                // Only the DTO id is cleared. OwnerComboBoxSelection keeps its member, and no
                // recalculation is made.
                this.ManagedTimesheet.OwnerID = null;
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Unselected the case.
        /// </summary>
        /// <returns></returns>
        private async Task UnselectedCaseAsync()
        {
            try
            {
                // Clears the case ids on the DTO, then reloads fee tables using
                // CaseComboBoxSelection.Selected, which this method leaves as it is.
                this.ManagedTimesheet.CaseID = null;
                this.ManagedTimesheet.CaseTypeId = null;
                await this.GetFeesTableAsync();
                await this.GetFeeTableAsync();
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Saves the forced asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task SaveForcedAsync()
        {
            // OnSaveAsync reads this flag and SaveTimesheetAsync sends it as
            // ForceCaseBudgetExceeds. It is reset after the attempt.
            this.IsForced = true;

            // Forzo il salvataggio del timesheet
            await this.OnSaveAsync();
        }

        /// <summary>
        /// Rebuilds both add-menu lists from the initialization payload. Clearing first stops
        /// repeated calls from duplicating entries. Types of any other kind appear in neither list,
        /// and with no types both menus stay empty.
        /// </summary>
        private void SetDataViewAddMenu()
        {
            try
            {
                this.FeesMenuItems.Clear();
                this.ExpensesMenuItems.Clear();
                
                if (this.initializeTimesheet?.BillingItemTypes?.Any() == true)
                {
                    this.initializeTimesheet.BillingItemTypes.Where(ot => ot.KindId == BillingItemKind.Fee).ForEach(it =>
                    {
                        this.FeesMenuItems.Add(it);
                    });
                    this.initializeTimesheet.BillingItemTypes.Where(ot => ot.KindId == BillingItemKind.Expense).ForEach(it =>
                    {
                        this.ExpensesMenuItems.Add(it);
                    });
                }
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Opening and hiding the menu only toggle IsOpenedAddMenu, which the view binds to.
        /// </summary>
        private Task OpenAddMenuAsync()
        {
            this.IsOpenedAddMenu = true;

            return Task.CompletedTask;
        }

        private Task HideAddMenuAsync()
        {
            this.IsOpenedAddMenu = false;

            return Task.CompletedTask;
        }

        private async Task ActionSelectedAddMenuItemAsync(object actionMenuItem)
        {
            try
            {
                if (actionMenuItem is BillingItemTypeListDto billingItemType)
                {
                    // The row number is the displayed count plus one. For example, 3 shown rows
                    // give 4.
                    var idMax = this.BillingItemsSource.Count() + 1;
                    // The item starts with the selected fee table code (null when none is
                    // selected) and the user's currency sign. The server fills in rates
                    // afterwards.
                    var newItem = new TimesheetBillingItemFormSaveDto(billingItemType, idMax, this.SelectedFeeTable?.Value?.Code, this.identityService.User.CurrencySign);
                    // CalculateBillingItemRatesAsync adds the item itself, whether or not server
                    // rates come back, so nothing is added here.
                    await CalculateBillingItemRatesAsync(newItem);
                }
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception.Message, exception);
            }
            finally
            {
                // The menu closes whether the item was added or an error was shown.
                await this.HideAddMenuAsync();
            }
        }

        /// <summary>
        /// Copies the form values into ManagedTimesheet before it is sent or validated. Each scalar
        /// is copied only when it is non-null, so an empty form field keeps the value already in
        /// the DTO.
        /// </summary>
        private void SetValueManagedTimesheet()
        {
            try
            {
                // The DTO's items are cleared first and refilled only when both lists hold items.
                // An empty form therefore sends an empty list, or null if the DTO had none.
                this.ManagedTimesheet?.BillingItems?.Clear();

                if (this.BillingItemsSource != null && this.BillingItemsSource.Any() &&
                    this.billingItemsSourceNoUI != null && this.billingItemsSourceNoUI.Any())
                {
                    // The full list is sent, not the displayed subset. It is copied into a new
                    // List, so later changes to the collection do not alter the DTO.
                    this.ManagedTimesheet.BillingItems = this.billingItemsSourceNoUI.ToList();
                }

                if (this.SelectedType?.Value?.Id != null)
                {
                    this.ManagedTimesheet.TimesheetTypeId = this.SelectedType.Value.Id;
                }

                if (this.SelectedFeeTable?.Value?.Code != null)
                {
                    this.ManagedTimesheet.FeeTableCode = this.SelectedFeeTable.Value.Code;
                }

                if (this.Description?.Value != null)
                {
                    this.ManagedTimesheet.Description = this.Description.Value;
                }

                if (this.RecordingDate?.Value != null)
                {
                    this.ManagedTimesheet.RecordingDateTime = this.RecordingDate.Value;
                }
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Adds the billing item asynchronous.
        /// </summary>
        /// <returns></returns>
        private Task AddBillingItemAsync()
        {
            this.IsOpenedAddMenu = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the billing item asynchronous.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Task RemoveBillingItemAsync(TimesheetBillingItemFormSaveDto item)
        {
            this.RemoveBillingItemAndCalculateTotalDuration(item);
            return Task.CompletedTask;
        }

        #endregion

        #region  =================== Methods ===================
        /// <summary>
        /// Hook for the form's validation setup. It always passes isInit as true.
        /// </summary>
        public override void AddValidations()
        {
            this.SetValidationRules(true);
        }

        /// <summary>
        /// Rules are added only on initialization and only in edit mode, so a locked, billed or
        /// archived timesheet gets no field rules. The four wrappers it uses exist only after
        /// OnLoadItemsAsync has run.
        /// </summary>
        private void SetValidationRules(bool isInit = false)
        {
            if (isInit)
            {
                if (this.IsEditMode)
                {
                    // TYPE
                    this.SelectedType.Name = nameof(this.SelectedType);
                    // Each wrapper gets its property name before its rules are added, so errors
                    // are keyed by the same names that nameof yields.
                    AddValidationRule(this.SelectedType, new IsNotNullOrEmptyRule<TimesheetTypeDto>());

                    // DATE
                    this.RecordingDate.Name = nameof(this.RecordingDate);
                    AddValidationRule(this.RecordingDate, new IsNotNullOrEmptyRule<DateTime?>());
                    // The rule takes RecordingDateValidation as it stands when the rule is
                    // created. The options must therefore be loaded before rules are added.
                    AddValidationRule(this.RecordingDate, new HigherDateTimeValidationRule<DateTime?>(this.RecordingDateValidation, "General.ErrorHigherDateTimeValidation"));

                    // DESCRIPTION
                    this.Description.Name = nameof(this.Description);
                    AddValidationRule(this.Description, new IsNotNullOrEmptyRule<string>());

                    // FEE TABLE
                    this.SelectedFeeTable.Name = nameof(this.SelectedFeeTable);
                    AddValidationRule(this.SelectedFeeTable, new IsNotNullOrEmptyRule<FeeTableDto>());
                }
            }
        }

        /// <summary>
        /// The isLoaded guard makes loading run once per instance. Since the method is async void,
        /// the caller does not wait for loading to finish.
        /// </summary>
        public async override void OnEntered(object parameter)
        {
            if (this.isLoaded)
            {
                return;
            }

            await this.ExecuteAsync(async () =>
            {

                try
                {
                    // Recalculation stays off while OnLoadItemsAsync and the base entry logic fill
                    // the form, so each default set along the way does not start a server call.
                    this.stopCalculateTimeSheetRatesAsync = true;
                    await this.OnLoadItemsAsync(parameter);

                    // CALL BASE ON ENTER
                    base.OnEntered(parameter);

                    this.stopCalculateTimeSheetRatesAsync = false;

                    this.stopWhenLoadTimesheetCalculateTimeSheetRatesAsync = false;
                    // Only a new timesheet gets an initial rate calculation, made once the type,
                    // owner, case, date and fee table defaults are all in place. An edited
                    // timesheet keeps the values loaded from the server.
                    if (this.timesheetId == null || this.timesheetId <= 0)
                    {
                        await this.CalculateTimeSheetRatesAsync();
                    }

                }
                catch (ApiException e)
                {
                    // Forbidden shows a translated warning and internal server errors use the
                    // generic display. Other API status codes end here without a message.
                    if (e.StatusCode == HttpStatusCode.Forbidden)
                    {
                        await ShowTranslatedErrorAsync("Generic.Forbidden", "Generic.Warning", e, true);
                    }
                    else if (e.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        await ShowErrorAsync(e);
                    }

                }
            }, true, true);
        }

        protected virtual async Task OnLoadItemsAsync(object parameter)
        {
            this.timesheetId = null;
            bool isReviewed = true;

            if (parameter is TimesheetNavigationParameters timesheet)
            {
                // A missing id becomes 0, which the checks below treat as creation.
                this.timesheetId = timesheet.TimesheetId.GetValueOrDefault();
                // For an existing timesheet this turns on the load-time guard. Its stored type and
                // fee table can then be set without recalculating rates or replacing its billing
                // items.
                this.stopWhenLoadTimesheetCalculateTimeSheetRatesAsync = this.timesheetId > 0;
                if (timesheet.Case != null)
                {
                    // A case passed in preselects the case. For new timesheets, SetDataTimesheet
                    // copies it into the DTO.
                    this.CaseComboBoxSelection.Selected = timesheet.Case;
                }
                this.IsLocked = timesheet.IsLocked;
                // isReviewed defaults to true, so only a parameter explicitly marked unreviewed
                // switches the buttons to the save-as-reviewed texts.
                isReviewed = timesheet.IsReviewed;
                this.UpdateViewEditModeFromLockedBilled();
            }

            if (this.timesheetId > 0)
            {
                this.Title = this.TranslationService.GetString("Timesheet.Edit");
                this.ButtonConfirm = this.TranslationService.GetString(isReviewed ? "Timesheet.Save" : "Timesheet.SaveAsReviewed");
                this.ButtonLoadingTitle = this.TranslationService.GetString(isReviewed ? "Timesheet.Saving" : "Timesheet.SavingAsReviewed");
                this.IdButtonConfirm = "Timesheet_Button_Save";

                await this.LoadTimesheetAsync(this.timesheetId.GetValueOrDefault());
            }
            else
            {
                this.Title = this.TranslationService.GetString("Timesheet.Add");
                this.ButtonConfirm = this.TranslationService.GetString("Timesheet.Create");
                this.ButtonLoadingTitle = this.TranslationService.GetString("Timesheet.Creating");
                this.IdButtonConfirm = "Timesheet_Button_Create";

                await this.InizializeTimesheetAsync();
            }

            // Options are read from the payload, so they can load only after it.
            await this.LoadTimesheetOptionsAsync();

            // The wrappers are created only after loading, because SetDataTimesheet, called last,
            // sets their values.
            this.SelectedType = new ValidatableProperty<TimesheetFormSaveDto, TimesheetTypeDto>(managedTimesheet, () => managedTimesheet.SelectedType, async () =>
            {
                // Skipped while an existing timesheet loads, so its stored items are not replaced
                // by the type defaults. After OnEntered clears the flag, later type changes in
                // edit mode do replace them.
                if (this.stopWhenLoadTimesheetCalculateTimeSheetRatesAsync)
                {
                    return;
                }

                // Order in this callback: clear the rows, take the description from the type name
                // when it has one, load the type's default items, record the type id, then
                // recalculate.
                this.BillingItemsSource.Clear();

                if (!string.IsNullOrWhiteSpace(this.selectedType?.Value?.Name))
                {
                    this.Description.Value = this.SelectedType?.Value?.Name;
                    this.Description.ClearErrors();
                }

                // default billing item setting
                this.SetBillingItemsAndTotalDuration(this.selectedType?.Value?.DefaultBillingItemTypes, true);

                // default time sheet type id selected setting
                if (this.selectedType?.Value?.Id != null)
                {
                    // Kept in step with the selection right away, so the recalculation below sends
                    // the new type id.
                    this.ManagedTimesheet.TimesheetTypeId = this.selectedType.Value.Id;
                }

                await CalculateTimeSheetRatesAsync();
            });
            this.Description = new ValidatableProperty<TimesheetFormSaveDto, string>(managedTimesheet, () => managedTimesheet.Description);
            this.RecordingDate = new ValidatableProperty<TimesheetFormSaveDto, DateTime?>(managedTimesheet, () => managedTimesheet.RecordingDateTime, async () => await CalculateTimeSheetRatesAsync());
            this.SelectedFeeTable = new ValidatableProperty<TimesheetFormSaveDto, FeeTableDto>(managedTimesheet, () => managedTimesheet.SelectedFeeTable, async () =>
            {
                // FeeTableCode follows the new fee table only when its CodeFeeTableName is set.
                // Rates are recalculated in either case.
                if (this.SelectedFeeTable?.Value?.CodeFeeTableName != null)
                {
                    this.ManagedTimesheet.FeeTableCode = this.SelectedFeeTable?.Value?.Code;
                }
                await CalculateTimeSheetRatesAsync();
            });

            // An id of 0 or below means creation, so defaults are applied instead of stored
            // values.
            await this.SetDataTimesheet(this.timesheetId.GetValueOrDefault() <= 0);
        }

        /// <summary>
        /// Gets the fees table asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task GetFeesTableAsync()
        {
            // Asks for the fee tables of the selected case, or passes a null id when no case is
            // chosen. Errors are shown rather than thrown, so callers carry on to the next step.
            try
            {
                await this.timesheetService.GetFeeTablesAsync(this.CaseComboBoxSelection.Selected?.Id);

            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        private async Task GetFeeTableAsync(string feeTableCode = null)
        {
            try
            {
                // feeTableCode is null when this runs after a case is picked or cleared. When
                // called from SetDataTimesheet it is the DTO's stored code. A null result leaves
                // the current selection unchanged.
                var feeTable = await this.timesheetService.GetFeeTableAsync(this.CaseComboBoxSelection.Selected?.Id, feeTableCode);
                if (feeTable is not null)
                {
                    this.SelectedFeeTable.Value = feeTable;
                }
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        private async Task CalculateTimeSheetRatesAsync()
        {
            try
            {
                // Either flag stops the call; their field comments give the situations.
                if (this.stopCalculateTimeSheetRatesAsync || this.stopWhenLoadTimesheetCalculateTimeSheetRatesAsync)
                {
                    return;
                }

                // The DTO must hold the current form values before it is sent.
                this.SetValueManagedTimesheet();
                var response = await this.timesheetService.CalculateTimeSheetRatesAsync(this.ManagedTimesheet);

                if (response is not null)
                {
                    // The server result replaces the whole DTO. Its items rebuild both lists from
                    // scratch, so rows and totals show the server's rates.
                    this.ManagedTimesheet = response.Result;
                    this.SetBillingItemsAndTotalDuration(response.Result?.BillingItems, true);
                }
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.UnprocessableEntity && ex.Error?.Code == (int)FetchLegalApiErrorCodes.ErrorCalculateBillingItemRates)
            {
                // A 422 carrying the billing-rate error code gets a specific translated message.
                // Any other exception goes to the generic display.
                await this.ShowTranslatedErrorAsync("Timesheet.CalculateBillingItemsErrorMessage");
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Sends the current timesheet with only the new item, so the server can price it, then
        /// adds the returned item to the form.
        /// </summary>
        private async Task CalculateBillingItemRatesAsync(TimesheetBillingItemFormSaveDto item)
        {
            try
            {
                this.SetValueManagedTimesheet();
                // timesheet is the same object as ManagedTimesheet, so setting Reviewed and
                // BillingItems here changes the form's DTO too.
                var timesheet = this.ManagedTimesheet;
                timesheet.Reviewed = true;
                // Only the new item is sent, not the rows already on the form.
                timesheet.BillingItems = new List<TimesheetBillingItemFormSaveDto> { item };

                var response = await this.timesheetService.CalculateBillingItemRatesAsync(timesheet);

                if (response is not null)
                {
                    // Setting item to null tells the finally block that the server result already
                    // carries the item.
                    item = null; // OK , no need to insert it again
                    this.ManagedTimesheet = response.Result;
                    // Without clear, the returned items are appended to the rows already shown
                    // rather than replacing them.
                    this.SetBillingItemsAndTotalDuration(response.Result?.BillingItems);
                }
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.UnprocessableEntity && ex.Error?.Code == (int)FetchLegalApiErrorCodes.ErrorCalculateBillingItemRates)
            {
                await this.ShowTranslatedErrorAsync("Timesheet.CalculateBillingItemsErrorMessage");
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
            finally
            {
                // After a failure or a null response, item is still set. It is then added locally
                // without server rates, so the chosen entry is not lost.
                if (item != null)
                {
                    this.SetBillingItemAndTotalDuration(item);
                }
            }
        }

        protected virtual async Task SetDataTimesheet(bool isCreation = false)
        {
            try
            {
                // fill types
                this.Types = this.initializeTimesheet?.TimesheetTypes.ToList();

                if (isCreation)
                {

                    // The last used type is preferred; otherwise the first type is used. An empty
                    // type list throws here and ends in the catch.
                    var defaultTimesheetType = this.Types.FirstOrDefault(it => it.Id == this.initializeTimesheet.LastUsedTimesheetTypeId);
                    // select default type
                    this.SelectedType.Value = defaultTimesheetType == null ? this.Types.First() : defaultTimesheetType;

                    // set default owner and case to compose new timesheet form
                    if (this.OwnerComboBoxSelection.OfficeMember == null)
                    {
                        // When no owner has been picked, the current user becomes the owner.
                        this.OwnerComboBoxSelection.OfficeMember = new Identity(this.IdentityService.User);
                    }

                    if (this.OwnerComboBoxSelection.OfficeMember != null)
                    {
                        // Id is cast to int to fit OwnerID. The case below is copied only if one
                        // was preselected.
                        this.ManagedTimesheet.OwnerID = (int)this.OwnerComboBoxSelection.OfficeMember.Id;
                    }

                    if (this.CaseComboBoxSelection.Selected != null)
                    {
                        this.ManagedTimesheet.CaseID = (int)this.CaseComboBoxSelection.Selected.Id;
                        this.ManagedTimesheet.CaseTypeId = this.CaseComboBoxSelection.Selected.TypeId;
                    }

                    // A new timesheet defaults to the current time.
                    this.RecordingDate.Value = DateTime.Now.ToLocalTime();
                }
                else
                {
                    if (this.initializeTimesheet?.Timesheet != null)
                    {
                        // When editing, the DTO is replaced with the stored timesheet before the
                        // fields below are filled from it.
                        this.ManagedTimesheet = this.initializeTimesheet.Timesheet;

                        if (this.initializeTimesheet?.Timesheet?.TimesheetStatus is not null)
                        {
                            // Billed status turns off edit mode, and the computed properties are
                            // refreshed.
                            this.IsBilled = this.initializeTimesheet.Timesheet.TimesheetStatus == TimesheetFormStatus.Billed;
                            this.UpdateViewEditModeFromLockedBilled();
                        }
                        // The stored type is matched by id, falling back to the first type as in
                        // creation.
                        var selectedType = this.Types.FirstOrDefault(it => it.Id == this.managedTimesheet?.TimesheetTypeId);

                        // select default type
                        this.SelectedType.Value = selectedType == null ? this.Types.First() : selectedType;
                        this.Description.Value = this.initializeTimesheet?.Timesheet?.Description;
                        this.RecordingDate.Value = this.initializeTimesheet?.Timesheet?.RecordingDateTime;
                        // Stored items rebuild both lists, capped on screen as usual.
                        this.SetBillingItemsAndTotalDuration(this.initializeTimesheet?.Timesheet?.BillingItems, true);
                    }

                    if (this.initializeTimesheet?.TimesheetCase != null)
                    {
                        this.CaseComboBoxSelection.Selected = this.initializeTimesheet?.TimesheetCase;
                        this.ManagedTimesheet.CaseID = (int)this.initializeTimesheet?.TimesheetCase?.Id;
                        this.ManagedTimesheet.CaseTypeId = this.initializeTimesheet?.TimesheetCase?.TypeId;
                        // An archived case also turns off edit mode and shows its warning.
                        this.IsArchivedCase = this.initializeTimesheet.TimesheetCase.IsArchived;
                        this.UpdateViewEditModeFromLockedBilled();
                    }

                    if (this.initializeTimesheet?.TimesheetIdentity != null)
                    {
                        this.OwnerComboBoxSelection.OfficeMember = this.initializeTimesheet?.TimesheetIdentity;
                        this.ManagedTimesheet.OwnerID = (int)this.initializeTimesheet?.TimesheetIdentity?.Id;
                    }
                }

                // Fee tables load last in both branches because they depend on the case set above.
                // When editing, the stored fee table code chooses the selection.
                await GetFeesTableAsync();
                await GetFeeTableAsync(this.ManagedTimesheet?.FeeTableCode);
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Sets the duration amount timesheet asynchronous.
        /// </summary>
        private Task SetDurationAmountTimesheetAsync()
        {
            this.SetDurationAmountTimesheet();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Totals come from the full list, not only the displayed rows. Items whose values are zero
        /// or negative are skipped.
        /// </summary>
        public void SetDurationAmountTimesheet()
        {
            try
            {

                // Flat imponibile e non imponibile
                
                double amountValue = 0;

                // Time Based
                double durationValue = 0.0;

                if (this.billingItemsSourceNoUI is not null && this.billingItemsSourceNoUI.Any())
                {
                    // Flat imponibile e non imponibile
                    this.billingItemsSourceNoUI.Where(it => it.BillingCategoryKind == BillingCategoryKind.Flat && it.AmountExternal.GetValueOrDefault() > 0).ForEach(it =>
                    {
                        amountValue += it.AmountExternal.GetValueOrDefault();
                    });

                    // Unit Based
                    this.billingItemsSourceNoUI.Where(it => it.BillingCategoryKind == BillingCategoryKind.UnitBased && it.Quantity.GetValueOrDefault() > 0 && it.RateExternal.GetValueOrDefault() > 0).ForEach(it =>
                    {
                        // Unit-based items add quantity times rate, e.g. 3 × 20.00 = 60.00.
                        amountValue += it.Quantity.GetValueOrDefault() * it.RateExternal.GetValueOrDefault();
                    });

                    // Time Based
                    this.billingItemsSourceNoUI.Where(it => it.BillingCategoryKind == BillingCategoryKind.TimeBased && it.Quantity.GetValueOrDefault() > 0 && it.RateExternal.GetValueOrDefault() > 0).ForEach(it =>
                    {
                        // Time-based quantity is in minutes against a per-hour rate, so 90 minutes
                        // at 120.00 add 90 × 120 / 60 = 180.00.
                        amountValue += it.Quantity.GetValueOrDefault() * it.RateExternal.GetValueOrDefault() / 60.0;
                    });
                    // Duration counts time-based minutes even when the rate is zero, unlike the
                    // amount above.
                    this.billingItemsSourceNoUI.Where(it => it.BillingCategoryKind == BillingCategoryKind.TimeBased && it.Quantity.GetValueOrDefault() > 0).ForEach(it =>
                    {
                        durationValue += it.Quantity.GetValueOrDefault();
                    });

                }

                // Both formats start from total minutes. With TimePicker, 90 minutes gives "1:30
                // h"; otherwise 90 / 60 = 1.5 gives "1.50 h".
                if (this.defaultTimeFormat == BillingTimeFormatEnum.TimePicker)
                {
                    var hour = Math.Floor(durationValue / 60);
                    var minutes = Math.Round(durationValue % 60);
                    this.TimesheetDuration = hour.ToString("0") + ":" + minutes.ToString("00") + " h";
                }
                else
                {
                    var hour = Math.Round(durationValue / 60.0, 2);
                    this.TimesheetDuration = hour.ToString("0.00") + " h";
                }

                var amount = Math.Round(amountValue, 2);
                // Amount is rounded to two decimals and shown after the currency sign, with group
                // and decimal separators taken from the current culture.
                this.TimesheetAmount = this.identityService?.User?.CurrencySign + " " + amount.ToString("#,###,###,##0.00");
            }
            catch (Exception e)
            {
                this.ShowErrorAsync(e);
            }
        }

        /// <summary>
        /// Sets the more billing items.
        /// </summary>
        public void SetMoreBillingItems()
        {
            // Both labels start empty and are assigned after the try, so an exception still leaves
            // them cleared.
            var strMoreBillingItems = string.Empty;
            var strCountBillingItems = string.Empty;
            try
            {
                var count = this.billingItemsSourceNoUI?.Count;
                // With the default cap of 5 and 7 items, the extra count is 2 and
                // CountBillingItems becomes "5/7".
                if (count > this.MaxBillingItemsForTimesheets)
                {
                    // Exactly one extra item uses the singular text.
                    if (this.billingItemsSourceNoUI.Count() - MaxBillingItemsForTimesheets == 1)
                    {
                        strMoreBillingItems = string.Format(this.TranslationService.GetString("Timesheet.MoreBillingItem"), 1);
                    }
                    else
                    {
                        strMoreBillingItems = string.Format(this.TranslationService.GetString("Timesheet.MoreBillingItems"), this.billingItemsSourceNoUI.Count() - MaxBillingItemsForTimesheets);
                    }

                    strCountBillingItems = string.Format("{0}/{1}", this.MaxBillingItemsForTimesheets, this.billingItemsSourceNoUI.Count());

                }
                else
                {
                    // At or under the cap the label is just the count, e.g. "3".
                    count = this.billingItemsSourceNoUI.Count();
                    strCountBillingItems = count.ToString();
                }
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }

            this.MoreBillingItems = strMoreBillingItems;
            this.CountBillingItems = strCountBillingItems;
        }

        /// <summary>
        /// Removes the billing item.
        /// </summary>
        /// <param name="billingItem">The billing item.</param>
        public void RemoveBillingItemAndCalculateTotalDuration(TimesheetBillingItemFormSaveDto billingItem)
        {
            // A null row is ignored.
            if (billingItem is null)
            {
                return;
            }

            // Deleting in a UI thread
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The row is removed from both lists. A hidden item then moves into view to
                    // keep the screen filled.
                    this.BillingItemsSource.Remove(billingItem);
                    this.billingItemsSourceNoUI.Remove(billingItem);

                    if (this.billingItemsSourceNoUI.Count() > this.BillingItemsSource.Count())
                    {
                        // Example: with items 1–7 and rows 1–5 shown, removing 3 leaves 4 rows.
                        // Skip(4) over the full list 1,2,4,5,6,7 yields item 6, which becomes the
                        // fifth row.
                        var itemNoUI = this.billingItemsSourceNoUI.Skip(this.BillingItemsSource.Count()).FirstOrDefault();
                        if (itemNoUI != null)
                        {
                            this.BillingItemsSource.Add(itemNoUI);
                        }
                    }

                    // Both notifications are raised so the view refreshes the list and the add
                    // button, whose value is computed.
                    this.OnPropertyChanged(nameof(this.BillingItemsSource));
                    this.OnPropertyChanged(nameof(this.IsVisibleAddButton));

                    this.SetMoreBillingItems();
                    this.SetDurationAmountTimesheet();
                }
                catch (Exception exception)
                {
                    this.ShowErrorAsync(exception);
                }
            });
        }

        /// <summary>
        /// Adds the billing item.
        /// </summary>
        /// <param name="billingItem">The billing item.</param>
        public void SetBillingItemAndTotalDuration(TimesheetBillingItemFormSaveDto billingItem)
        {
            try
            {
                if (billingItem is null)
                {
                    return;
                }

                // A copy formatted for DefaultTimeFormat goes into both lists without a cap check.
                // The add button is what keeps users from passing the cap.
                var item = new TimesheetBillingItemFormSaveDto(billingItem, this.DefaultTimeFormat);

                this.BillingItemsSource.Add(item);
                this.billingItemsSourceNoUI.Add(item);

                this.OnPropertyChanged(nameof(this.BillingItemsSource));
                this.OnPropertyChanged(nameof(this.IsVisibleAddButton));

                this.SetMoreBillingItems();
                this.SetDurationAmountTimesheet();
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Sets the billing items.
        /// </summary>
        /// <param name="billingItems">The billing items.</param>
        public void SetBillingItemsAndTotalDuration(IEnumerable<TimesheetTypeBillingItemDto> billingItems, bool clear = false)
        {
            try
            {
                if (billingItems is null)
                {
                    return;
                }

                // With clear, both lists are emptied first. Without it, the new items are appended
                // after the existing ones.
                if (clear)
                {
                    this.BillingItemsSource.Clear();
                    this.billingItemsSourceNoUI.Clear();
                }

                for (int i = 0; i < billingItems.Count(); i++)
                {
                    // The row number is the displayed count plus one at creation time, and the
                    // selected type's code is passed along with the currency sign and time format.
                    var item = new TimesheetBillingItemFormSaveDto(
                        billingItems.ElementAt(i),
                        this.billingItemsSource.Count() + 1,
                        this.selectedType?.Value?.Code,
                        this.identityService.User.CurrencySign,
                        this.DefaultTimeFormat);

                    // Position in the given sequence decides display: the first
                    // MaxBillingItemsForTimesheets go on screen, and every item goes into the full
                    // list. Seven items give five shown and seven kept.
                    if (i < MaxBillingItemsForTimesheets)
                    {
                        this.BillingItemsSource.Add(item);
                    }

                    this.billingItemsSourceNoUI.Add(item);
                }

                this.OnPropertyChanged(nameof(this.BillingItemsSource));
                this.OnPropertyChanged(nameof(this.IsVisibleAddButton));
                this.SetMoreBillingItems();
                this.SetDurationAmountTimesheet();
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Sets the billing items.
        /// </summary>
        /// <param name="items">The items.</param>
        public void SetBillingItemsAndTotalDuration(IEnumerable<TimesheetBillingItemFormSaveDto> items, bool clear = false)
        {
            try
            {
                if (items is null)
                {
                    return;
                }

                if (clear)
                {
                    this.BillingItemsSource.Clear();
                    this.billingItemsSourceNoUI.Clear();
                }

                for (int i = 0; i < items.Count(); i++)
                {
                    // Server or stored items are copied, reformatted for DefaultTimeFormat, and
                    // then capped on screen in the same way.
                    var item = new TimesheetBillingItemFormSaveDto(items.ElementAt(i), this.DefaultTimeFormat);

                    if (i < MaxBillingItemsForTimesheets)
                    {
                        this.BillingItemsSource.Add(item);
                    }

                    this.billingItemsSourceNoUI.Add(item);
                }

                this.OnPropertyChanged(nameof(this.BillingItemsSource));
                this.OnPropertyChanged(nameof(this.IsVisibleAddButton));

                this.SetMoreBillingItems();
                this.SetDurationAmountTimesheet();
            }
            catch (Exception exception)
            {
                this.ShowErrorAsync(exception);
            }
        }

        /// <summary>
        /// Gets the timesheet asynchronous.
        /// </summary>
        /// <returns></returns>
        protected virtual async Task InizializeTimesheetAsync()
        {
            // Requests the payload for a new timesheet, without an id.
            var response = await this.timesheetService.GetInitializeTimesheetAsync();

            this.initializeTimesheet = response;
        }

        /// <summary>
        /// Loads the timesheet asynchronous.
        /// </summary>
        /// <param name="idTimesheet">The identifier timesheet.</param>
        /// <returns></returns>
        protected virtual async Task LoadTimesheetAsync(long idTimesheet)
        {
            // Requests the payload of the stored timesheet with the given id.
            var response = await this.timesheetService.GetInitializeTimesheetAsync(idTimesheet);

            this.initializeTimesheet = response;
        }

        private async Task LoadTimesheetOptionsAsync()
        {
            try
            {
                // Options are read from the payload. If the payload failed to load, the resulting
                // exception is shown here.
                var options = this.initializeTimesheet.TimesheetOptions;
                var userId = base.IdentityService.User.IdentityId;

                // Fields are written directly, so no change notifications fire. Validation and
                // total formatting read these values later.
                this.recordingDateValidation = TimesheetOptionsUtilities.GetClosingDateActivity(options, userId);
                this.defaultTimeFormat = TimesheetOptionsUtilities.GetEnumValueOptionKeyDefaultTimeFormat(options);
                this.blockCreationTimesheetOnArchivedCasesEnabled = TimesheetOptionsUtilities.GetDateTimeValueOptionKeyDefaultBlockCreationTimesheetOnArchivedCasesEnabled(options);

                // The add menu is built here because it needs the same payload.
                SetDataViewAddMenu();
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }
        }

        protected virtual async Task<bool> SaveTimesheetAsync(bool isForce = false)
        {
            try
            {
                // isForce is true only on the save that follows a cap-on-hours confirmation.
                this.ManagedTimesheet.ForceCaseBudgetExceeds = isForce;

                // The recording date is converted to the server's time zone before sending. The
                // failure branches convert it back so the form keeps showing local time if
                // the user retries.
                var convertTimesheetToKleosTimeZone = await ConvertTimesheetToKleosTimeZoneAsync();

                // If the conversion failed, its error has already been shown and nothing is sent.
                if (!convertTimesheetToKleosTimeZone)
                {
                    return false;
                }

                if (this.timesheetId > 0)
                {
                    var response = await this.timesheetService.UpdateTimesheetAsync(this.ManagedTimesheet);

                    // A cap-on-hours result opens the confirmation. Confirming calls
                    // SaveForcedAsync, which saves again with the force flag.
                    if (response.Result?.ErrorCode == (int)FetchLegalUIErrorCodes.TimesheetCapOnHourExceeds)
                    {
                        // Mostro modale con richiesta di conferma
                        this.IsCapOnHourOpened = true;
                        await ConvertTimesheetToLocalTimeZoneAsync();
                        return false;
                    }
                    else if (response is not null && response.Success && response.Result != null && response.Result.Success)
                    {
                        // Other screens listening for SaveTimesheetMessage are told that a save
                        // happened.
                        this.Messenger.Send(new SaveTimesheetMessage(null));
                        await ConvertTimesheetToLocalTimeZoneAsync();
                        return true;
                    }
                    else
                    {
                        // Update failures show the response's error message, or a generic save
                        // error when it is blank.
                        await this.ShowErrorAsync(string.IsNullOrWhiteSpace(response.Error?.Message) ? this.TranslationService.GetString("Timesheet.GenericSaveError") : response.Error?.Message, this.TranslationService.GetString("Generic.Warning"));
                        await ConvertTimesheetToLocalTimeZoneAsync();
                    }
                }
                else
                {
                    var response = await this.timesheetService.CreateTimesheetAsync(this.ManagedTimesheet);

                    if (response.Result?.ErrorCode == (int)FetchLegalUIErrorCodes.TimesheetCapOnHourExceeds)
                    {
                        // Mostro modale con richiesta di conferma
                        this.IsCapOnHourOpened = true;
                        await ConvertTimesheetToLocalTimeZoneAsync();

                        return false;
                    }
                    else if (response is not null && response.Success && response.Result != null && response.Result.Success && response.Result.TimesheetId > 0)
                    {
                        // A create succeeds only with a positive TimesheetId. Unlike the update
                        // branch, the date is not converted back here.
                        this.Messenger.Send(new SaveTimesheetMessage(null));

                        return true;
                    }
                    else
                    {
                        // Create failures read their message from Result.Error instead of the
                        // response error.
                        await this.ShowErrorAsync(string.IsNullOrWhiteSpace(response?.Result?.Error) ? this.TranslationService.GetString("Timesheet.GenericSaveError") : response?.Result?.Error, this.TranslationService.GetString("Generic.Warning"));
                        await ConvertTimesheetToLocalTimeZoneAsync();
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }

            // Reached after an exception or after an update failure.
            return false;
        }

        /// <summary>
        /// Converts the DTO's recording date in place. If conversion throws, the error is shown and
        /// false is returned.
        /// </summary>
        public async Task<bool> ConvertTimesheetToKleosTimeZoneAsync()
        {
            try
            {
                this.ManagedTimesheet.RecordingDateTime = Core.Mobile.Abstractions.Helpers.Utilities.ConverteDateTimeToKleosTimeZone(this.ManagedTimesheet.RecordingDateTime);
                return true;
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }

            return false;
        }

        /// <summary>
        /// Reverses the conversion in place, so the form shows local time again.
        /// </summary>
        public async Task<bool> ConvertTimesheetToLocalTimeZoneAsync()
        {
            try
            {
                this.ManagedTimesheet.RecordingDateTime = Core.Mobile.Abstractions.Helpers.Utilities.ConverteDateTimeToLocalTimeZone(this.ManagedTimesheet.RecordingDateTime);
                return true;
            }
            catch (Exception exception)
            {
                await this.ShowErrorAsync(exception);
            }

            return false;
        }

        /// <summary>
        /// IsVisibleAddButton, WarningMessage and IsEditMode are computed, so whoever changes the
        /// locked, billed or archived flags must call this to refresh the view.
        /// </summary>
        private void UpdateViewEditModeFromLockedBilled()
        {
            this.OnPropertyChanged(nameof(this.IsVisibleAddButton));
            this.OnPropertyChanged(nameof(this.WarningMessage));
            this.OnPropertyChanged(nameof(this.IsEditMode));
        }

        #endregion

        #region  =================== Events ===================

        protected override bool OnValidateSave(bool isToScroll = true)
        {
            // FORCE SAVING ALL VALUE WITHOUT CODE
            this.SetValueManagedTimesheet();

            var isValidOwner = true;

            // A missing owner gets the mandatory-field message only when no owner error is already
            // showing.
            if (this.OwnerComboBoxSelection.OfficeMember == null && string.IsNullOrWhiteSpace(this.ErrorOwnerMessage))
            {
                this.ErrorOwnerMessage = this.TranslationService.GetString("General.MandatoryField");
            }

            if (!string.IsNullOrWhiteSpace(this.ErrorOwnerMessage))
            {
                // Setting it to empty first means the value changes even when it already held this
                // key.
                this.SelectedScrollKey = string.Empty;
                this.SelectedScrollKey = "OwnerComboBoxSelection";
                isValidOwner = false;
            }

            // Owner validity is passed as the base's isToScroll argument, and the base validates
            // the remaining rules.
            var isValid = base.OnValidateSave(isValidOwner);

            // The form is valid only when both the owner and the base rules pass.
            return isValidOwner && isValid;
        }


        /// <summary>
        /// Invoked when the action is clicked and the form is valid.
        /// </summary>
        protected override async Task OnSaveAsync()
        {

            // The save runs inside the loading wrapper. The base form save runs only when the
            // timesheet was saved.
            await this.ExecuteWithLoadingAsync(async () =>
            {


                if (await this.SaveTimesheetAsync(this.IsForced))
                {
                    // CALL BASE FORM SAVE
                    await base.OnSaveAsync();
                }

                // Reset after every attempt, so a later normal save is never forced.
                this.IsForced = false;
            });
        }

        #endregion
    }
}
