/*
 * Drives the form for creating or editing a task or deadline. OnEntered loads initialization data
 * from TaskService, either fresh or for a given task id, then builds validatable wrappers bound to
 * a TaskFormDto and fills the fields from defaults or from the loaded task. Selector pages send
 * their results back through messenger handlers registered in the constructor; these update the
 * owner and case selections, fetch the default owner and case locations again, and edit the
 * LinkedTasks collection. Once the form is loaded, choosing an activity type fills in subject,
 * color, location and reminder and fetches default linked tasks. For deadlines, changes to the due
 * date or owner are carried over to the linked tasks. On save, OnValidateSave checks owner and
 * case, and SaveTaskAsync copies the fields into ManagedTask, converts its dates, and calls update
 * or create, converting the dates back if the call fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Mobile.Extensions;
using TelroVo.Legal.Mobile.Helpers;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Task;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// One form serves both tasks and deadlines. CalendarCategory picks the titles, button texts
    /// and button ids, and it enables the deadline-only steps that push the due date and owner onto
    /// linked tasks.
    /// </summary>
    public class TaskFormViewModel : WKFormViewModelLegalBase
    {
        #region Fields

        /// <summary>
        /// The validatable properties read from this DTO and SaveTaskAsync fills it and sends it.
        /// In edit mode LoadTaskAsync replaces it with a copy built from the loaded task.
        /// </summary>
        private TaskFormDto managedTask = new TaskFormDto();
        /// <summary>
        /// A value of 0 means creation and any value above 0 means edit mode. A positive id also
        /// makes GetTaskDefaultOwnerAsync and GetCaseLocationsAsync return without doing anything.
        /// </summary>
        protected long? taskId = 0;
        private ObservableCollection<CalendarLinkedTaskDto> linkedTasks = new ObservableCollection<CalendarLinkedTaskDto>();

        private OfficeMemberComboBoxSelection ownerComboBoxSelection = new OfficeMemberComboBoxSelection();
        private GenericComboBoxSelection<Case> caseComboBoxSelection = new GenericComboBoxSelection<Case>();
        private Validatable<DateTime?> fulfilmentDate = new Validatable<DateTime?>();
        /// <summary>
        /// A single rule instance is kept so that this same object can be added to and removed from
        /// FulfilmentDate as the selected status changes.
        /// </summary>
        private readonly IsNotNullOrEmptyRule<DateTime?> isNotNullOrEmptyRuleFulfilmentDate = new IsNotNullOrEmptyRule<DateTime?>();

        protected readonly ITranslationService translationService;
        protected readonly IAuthorizationService authorizationService;
        protected readonly AppointmentService appointmentService;
        protected readonly TaskService taskService;
        /// <summary>
        /// Holds the GetInitializeTaskAsync response with the available types, colors, statuses and
        /// priorities, plus the task itself in edit mode. If the request fails it keeps its
        /// previous value, and the null-conditional reads elsewhere then leave the lists null.
        /// </summary>
        public InitializeTaskDto initializeTask;
        public CalendarActivityPretermDto listDefaultLinkedTaks;

        private bool isEditMode;
        private bool hasLinkedtask;
        private string textButtonConfirm;
        private CalendarParentTaskDto currentParent;
        /// <summary>
        /// Set once the user picks an owner in the selector. From then on GetTaskDefaultOwnerAsync
        /// stops replacing the owner when the case changes.
        /// </summary>
        private bool IsManuallySetOwner;
        private bool isOwenerSelectorPageOpen;
        private string errorOwnerMessage;
        private bool isCaseSelectorPageOpen;
        private string errorCaseMessage;
        private bool isPartecipantSelectorPageOpen;
        protected Validatable<CalendarActivityTypeSelectorDto> selectedType;
        private Validatable<string> subject;
        private string description;
        private Validatable<DateTime?> dueDate;
        private Validatable<int?> reminder;
        private IList<CalendarParticipantSelectorDto> participants;
        private bool isPrivateTask;
        private int? idColor;
        private IList<CalendarActivityTypeSelectorDto> types;

        private IList<string> locations;
        private string selectedLocation;
        private string selectedLocationValue;
        private IList<CalendarColorDto> colors;
        private CalendarColorDto selectedColor;
        private ItemFilter<TaskStatusSelectorDto> selectedTaskStatusOption;
        private IList<TaskStatusSelectorDto> taskStatuses;
        private TaskStatusSelectorDto selectedStatus;
        private string labelDateStatus;
        private IList<TaskPriorityDto> taskPriorities;
        private TaskPriorityDto selectedPriority;
        private bool isDateStatusVisibile;
        private bool isMenuTasksOpened;
        private ObservableCollection<ActionMenuItem<TasksActionType>> menuItemsTasks = new ObservableCollection<ActionMenuItem<TasksActionType>>();
        private bool isDeleteLinkedTaskOpened;
        private CalendarLinkedTaskDto openedLinkedTask;
        private bool isChangeOwnerLinkedTaskOpened;
        private bool isChangeOwmerEnabledFromUser;
        /// <summary>
        /// True when the subject is non-empty and differs from the selected type's description.
        /// While it is false, choosing a type overwrites the subject.
        /// </summary>
        protected bool IsManuallySetSubject;
        private bool openedAccordion;
        /// <summary>
        /// Stays null until OnLoadItemsAsync assigns CalendarCategory. Several methods read this
        /// backing field directly and cast it to int for service calls.
        /// </summary>
        private WKCalendarCategory? calendarCategory;
        #region COMBOBOX SELECTION

        #region Linked Task

        public ObservableCollection<CalendarLinkedTaskDto> LinkedTasks { get => linkedTasks; set => SetProperty(ref linkedTasks, value); }

        #endregion Linked Task

        public bool IsEditMode { get => isEditMode; set => SetProperty(ref isEditMode, value); }
        public bool HasLinkedTask { get => hasLinkedtask; set => SetProperty(ref hasLinkedtask, value); }

        public string TextButtonConfirm { get => textButtonConfirm; set => SetProperty(ref textButtonConfirm, value); }

        public CalendarParentTaskDto CurrentParent { get => currentParent; set => SetProperty(ref currentParent, value); }

        #region Owners

        public OfficeMemberComboBoxSelection OwnerComboBoxSelection { get => ownerComboBoxSelection; set => SetProperty(ref ownerComboBoxSelection, value); }

        public bool IsOwenerSelectorPageOpen { get => isOwenerSelectorPageOpen; set => SetProperty(ref isOwenerSelectorPageOpen, value); }

        public string ErrorOwnerMessage { get => errorOwnerMessage; set => SetProperty(ref errorOwnerMessage, value); }

        #endregion Owners

        #region Case

        public GenericComboBoxSelection<Case> CaseComboBoxSelection { get => caseComboBoxSelection; set => SetProperty(ref caseComboBoxSelection, value); }

        public bool IsCaseSelectorPageOpen { get => isCaseSelectorPageOpen; set => SetProperty(ref isCaseSelectorPageOpen, value); }

        public string ErrorCaseMessage { get => errorCaseMessage; set => SetProperty(ref errorCaseMessage, value); }

        public bool IsPartecipantSelectorPageOpen { get => isPartecipantSelectorPageOpen; set => SetProperty(ref isPartecipantSelectorPageOpen, value); }

        #endregion Case

        #endregion COMBOBOX SELECTION

        #region Main

        public Validatable<CalendarActivityTypeSelectorDto> SelectedType { get => selectedType; set => SetProperty(ref selectedType, value); }

        public string SelectedLocation { get => selectedLocation; set => SetProperty(ref selectedLocation, value); }
        public string SelectedLocationValue { get => selectedLocationValue; set => SetProperty(ref selectedLocationValue, value); }
        public CalendarColorDto SelectedColor { get => selectedColor; set => SetProperty(ref selectedColor, value); }

        public IEnumerable<ItemFilter<TaskStatusSelectorDto>> TaskStatusOptions { get; set; }
        public ItemFilter<TaskStatusSelectorDto> SelectedTaskStatusOption { get => selectedTaskStatusOption; set => SetProperty(ref selectedTaskStatusOption, value); }
        /// <summary>
        /// The switch runs only when SetProperty reports a real change. Status ids 12 and 13 show
        /// the date field with a label from its translation key and make the date mandatory. Any
        /// other id, or a null status, removes the rule and hides the field. For example, going
        /// from 12 to 13 keeps the field visible and only swaps the label.
        /// </summary>
        public TaskStatusSelectorDto SelectedStatus
        {
            get => selectedStatus;
            set
            {
                if (SetProperty(ref selectedStatus, value))
                {
                    switch (value?.Id)
                    {
                        case 12:
                            IsDateStatusVisibile = true;
                            LabelDateStatus = translationService.GetString("Task.DeferralDate");
                            AddValidationRule(FulfilmentDate, isNotNullOrEmptyRuleFulfilmentDate);
                            break;
                        case 13:
                            IsDateStatusVisibile = true;
                            LabelDateStatus = translationService.GetString("Task.CompletionDate");
                            AddValidationRule(FulfilmentDate, isNotNullOrEmptyRuleFulfilmentDate);
                            break;
                        default:
                            RemoveValidationRule(FulfilmentDate, isNotNullOrEmptyRuleFulfilmentDate);
                            IsDateStatusVisibile = false;
                            break;
                    }
                }
            }
        }

        public string LabelDateStatus { get => labelDateStatus; set => SetProperty(ref labelDateStatus, value); }

        public TaskPriorityDto SelectedPriority { get => selectedPriority; set => SetProperty(ref selectedPriority, value); }

        public bool IsDateStatusVisibile { get => isDateStatusVisibile; set => SetProperty(ref isDateStatusVisibile, value); }
        #endregion Main

        #region Commands

        public IAsyncRelayCommand AddNewLinkedtaskCommand { get; }

        #region MenuTask

        public ObservableCollection<ActionMenuItem<TasksActionType>> MenuItemsTasks { get => menuItemsTasks; set => SetProperty(ref menuItemsTasks, value); }

        public bool IsMenuTasksOpened { get => isMenuTasksOpened; set => SetProperty(ref isMenuTasksOpened, value); }

        public bool IsDeleteLinkedTaskOpened { get => isDeleteLinkedTaskOpened; set => SetProperty(ref isDeleteLinkedTaskOpened, value); }
        public CalendarLinkedTaskDto OpenedLinkedTask { get => openedLinkedTask; set => SetProperty(ref openedLinkedTask, value); }

        public IAsyncRelayCommand<ActionMenuItem<TasksActionType>> SelectedMenuItemTasksCommand { get; }

        public IAsyncRelayCommand<CalendarLinkedTaskDto> OpenMenuTasksCommand { get; }

        public bool IsChangeOwnerLinkedTaskOpened { get => isChangeOwnerLinkedTaskOpened; set => SetProperty(ref isChangeOwnerLinkedTaskOpened, value); }
        public bool IsChangeOwmerEnabledFromUser { get => isChangeOwmerEnabledFromUser; set => SetProperty(ref isChangeOwmerEnabledFromUser, value); }

        public IAsyncRelayCommand ConfirmChangeOwnerCommand { get; }

        public IAsyncRelayCommand DisableChangeOwnerCommand { get; }

        #endregion MenuTask

        #endregion Commands

        #region Properties

        public TaskFormDto ManagedTask { get => managedTask; set => SetProperty(ref managedTask, value); }

        public Validatable<string> Subject { get => subject; set => SetProperty(ref subject, value); }

        public string Description { get => description; set => SetProperty(ref description, value); }

        public Validatable<DateTime?> DueDate { get => dueDate; set => SetProperty(ref dueDate, value); }

        public Validatable<DateTime?> FulfilmentDate { get => fulfilmentDate; set => SetProperty(ref fulfilmentDate, value); }

        public Validatable<int?> Reminder { get => reminder; set => SetProperty(ref reminder, value); }

        public IList<CalendarParticipantSelectorDto> Participants { get => participants; set => SetProperty(ref participants, value); }

        public bool IsPrivateTask { get => isPrivateTask; set => SetProperty(ref isPrivateTask, value); }

        public int? IdColor { get => idColor; set => SetProperty(ref idColor, value); }

        public IList<CalendarActivityTypeSelectorDto> Types { get => types; set => SetProperty(ref types, value); }

        public IList<TaskStatusSelectorDto> TaskStatuses { get => taskStatuses; set => SetProperty(ref taskStatuses, value); }

        public IList<TaskPriorityDto> TaskPriorities { get => taskPriorities; set => SetProperty(ref taskPriorities, value); }

        public IList<string> Locations { get => locations; set => SetProperty(ref locations, value); }

        public IList<CalendarColorDto> Colors { get => colors; set => SetProperty(ref colors, value); }

        public bool OpenedAccordion { get => openedAccordion; set => SetProperty(ref openedAccordion, value); }

        public WKCalendarCategory? CalendarCategory { get => calendarCategory; set => SetProperty(ref calendarCategory, value); }
        #endregion Properties

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Stores the services, wires the commands, and registers three messenger handlers. Two of
        /// them act only when IdSelector matches this form's own selector id, so selector replies
        /// meant for other screens are ignored.
        /// </summary>
        public TaskFormViewModel(
            ITranslationService translationService,
            AppointmentService appointmentService,
            TaskService taskService,
            IAuthorizationService authorizationService)
        {
            this.translationService = translationService;
            this.authorizationService = authorizationService;
            this.appointmentService = appointmentService;
            this.taskService = taskService;

            SelectedMenuItemTasksCommand = new AsyncRelayCommand<ActionMenuItem<TasksActionType>>(ActionSelectedAsync);
            OpenMenuTasksCommand = new AsyncRelayCommand<CalendarLinkedTaskDto>(OpenMenuTasksAsync);
            ConfirmChangeOwnerCommand = new AsyncRelayCommand(UpdateLinkedTasksOwnerAsync);
            DisableChangeOwnerCommand = new AsyncRelayCommand(DisableChangeOwnerAsync);

            AddNewLinkedtaskCommand = new AsyncRelayCommand(AddNewLinkedTaskAsync);

            // Evaluated while the calendarCategory field is still unset. OnLoadItemsAsync computes
            // the value again once the category is known.
            IsChangeOwmerEnabledFromUser = calendarCategory == WKCalendarCategory.Deadline;

            // Both member and group are cleared before the new choice is applied, so the selection
            // ends up holding only what the message carries. Picking an owner also marks it as
            // manual, clears the owner error, and for deadlines with linked tasks opens the prompt
            // that offers to apply the owner to them.
            Messenger.Register<OfficeMemberSelectorMessage>(this, (_, message) =>
            {
                OfficeMemberSelectorParameter parameter = message.Value;

                if (parameter is not null && parameter.IdSelector == "TaskForm_OfficeMember")
                {
                    OwnerComboBoxSelection.OfficeMember = null;
                    OwnerComboBoxSelection.OfficeMemberGroup = null;
                    IsManuallySetOwner = true;
                    if (parameter?.SelectedItem is not null)
                    {
                        OwnerComboBoxSelection.OfficeMember = parameter.SelectedItem;
                    }
                    if (parameter?.SelectedGroup is not null)
                    {
                        OwnerComboBoxSelection.OfficeMemberGroup = parameter.SelectedGroup;
                    }
                    ErrorOwnerMessage = string.Empty;
                    if (CheckChangeOwmerLinkedTask())
                    {
                        IsChangeOwnerLinkedTaskOpened = true;
                    }
                }
            });
            // Sets the case, clears the case error and resets IsPrivateTask. It then fetches the
            // default owner again, which is skipped once the owner is manual or when editing, and
            // loads the locations allowed by the case.
            Messenger.Register<CaseSelectorMessage>(this, async (_, message) =>
            {
                CaseSelectorNavigationParameters parameter = message.Value;

                if (parameter is not null && parameter.IdSelector == "TaskForm_Case")
                {
                    CaseComboBoxSelection.Selected = parameter.SelectedItem;
                    ErrorCaseMessage = string.Empty;
                    IsPrivateTask = false;
                    await GetTaskDefaultOwnerAsync();
                    await GetCaseLocationsAsync();
                }
            });

            // An item whose TicksCreation equals that of OpenedLinkedTask is treated as an edited
            // version of it. The old entry is removed and the new one is appended at the end; any
            // other item is simply appended. The first-item flag is then recomputed.
            Messenger.Register<LinkedTaskMessage>(this, (_, message) =>
            {
                if (message is not null)
                {
                    CalendarLinkedTaskDto calendarLinkedTaskDto = message.Value as CalendarLinkedTaskDto;
                    if (calendarLinkedTaskDto is not null && calendarLinkedTaskDto is not null)
                    {
                        if(OpenedLinkedTask is not null && OpenedLinkedTask?.TicksCreation == calendarLinkedTaskDto.TicksCreation)
                        {
                            LinkedTasks.Remove(OpenedLinkedTask);
                        }

                        LinkedTasks.Add(calendarLinkedTaskDto);
                        RefreshListFirstItem();
                    }
                }
            });
        }
        /// <summary>
        /// Gates the owner-propagation prompt. It holds only for deadlines that already have at
        /// least one linked task.
        /// </summary>
        private bool CheckChangeOwmerLinkedTask()
        {
          return  IsChangeOwmerEnabledFromUser && LinkedTasks is not null && LinkedTasks.Any();
        }

        /// <summary>
        /// Runs as the DueDate change callback and does nothing unless the category is Deadline.
        /// Each linked task falls due its reminder's number of days before the parent. For example,
        /// parent due on the 20th with reminder 3 gives the 17th, and a null reminder counts as 0,
        /// giving the 20th.
        /// </summary>
        private Task UpdateLinkedTasksDateAsync()
        {
            if (calendarCategory != WKCalendarCategory.Deadline)
                return Task.CompletedTask;
            foreach (CalendarLinkedTaskDto it in LinkedTasks)
            {
                it.DueDate = DueDate.Value.GetValueOrDefault().AddDays(-it.Reminder.GetValueOrDefault());
            }
            // Refills the collection from a snapshot of itself using UpdateWith, after only the
            // item properties were changed above.
            LinkedTasks.UpdateWith(LinkedTasks.ToList(), true);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Handler for ConfirmChangeOwnerCommand; deadlines only. It copies the current owner onto
        /// every linked task, treating member and group as exclusive on each item. If both are set,
        /// the group block runs last and wins. For categories other than Deadline it returns early
        /// and the prompt stays open.
        /// </summary>
        private Task UpdateLinkedTasksOwnerAsync()
        {
            if (calendarCategory != WKCalendarCategory.Deadline)
                return Task.CompletedTask;
            foreach (CalendarLinkedTaskDto it in LinkedTasks)
            {
                if (OwnerComboBoxSelection is not null)
                {
                    if (OwnerComboBoxSelection.OfficeMember is not null)
                    {
                        // The member id is a long and is narrowed with an int cast for the DTO.
                        it.OwnerId = (int)OwnerComboBoxSelection.OfficeMember.Id;
                        it.OwnerFirstName = OwnerComboBoxSelection.OfficeMember.FirstName;
                        it.OwnerLastName = OwnerComboBoxSelection.OfficeMember.LastName;
                        it.OwnerMiddleName = OwnerComboBoxSelection.OfficeMember.MiddleName;
                        it.OwnerFullName = OwnerComboBoxSelection.OfficeMember.FullName;
                        it.OwnerColorHex = OwnerComboBoxSelection.OfficeMember.ColorHex;
                        it.OwnerGroupId = null;
                    }

                    if (OwnerComboBoxSelection.OfficeMemberGroup is not null)
                    {
                        it.OwnerGroupId = (int)OwnerComboBoxSelection.OfficeMemberGroup.Id;
                        // Linked tasks have no separate group-name field, so the group name goes
                        // into every name field and both the color and OwnerId are cleared.
                        it.OwnerFirstName = OwnerComboBoxSelection.OfficeMemberGroup.Name;
                        it.OwnerLastName = OwnerComboBoxSelection.OfficeMemberGroup.Name;
                        it.OwnerMiddleName = OwnerComboBoxSelection.OfficeMemberGroup.Name;
                        it.OwnerFullName = OwnerComboBoxSelection.OfficeMemberGroup.Name;
                        it.OwnerColorHex = null;
                        it.OwnerId = null;
                    }
                }
            }
            LinkedTasks.UpdateWith(LinkedTasks.ToList(), true);
            IsChangeOwnerLinkedTaskOpened = false;
            return Task.CompletedTask;
        }
        /// <summary>
        /// Declining the prompt only closes it; the linked tasks keep their current owners.
        /// </summary>
        private Task DisableChangeOwnerAsync()
        {
            IsChangeOwnerLinkedTaskOpened = false;
            return Task.CompletedTask;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Rules attach to whatever Validatable instances SelectedType, Subject, Reminder and
        /// DueDate hold when this is called, so replacing those instances later drops the rules.
        /// </summary>
        public override void AddValidations()
        {
            SetValidationRules(true);
        }

        /// <summary>
        /// Only the isInit path does any work. Each field is named with nameof before its
        /// not-null-or-empty rule is attached.
        /// </summary>
        private void SetValidationRules(bool isInit = false)
        {
            if (isInit is true)
            {
                SelectedType.Name = nameof(SelectedType);
                AddValidationRule(SelectedType, new IsNotNullOrEmptyRule<CalendarActivityTypeSelectorDto>());
                Subject.Name = nameof(Subject);
                AddValidationRule(Subject, new IsNotNullOrEmptyRule<string>());
                Reminder.Name = nameof(Reminder);
                AddValidationRule(Reminder, new IsNotNullOrEmptyRule<int?>());
                DueDate.Name = nameof(DueDate);
                AddValidationRule(DueDate, new IsNotNullOrEmptyRule<DateTime?>());
            }
        }

        #region Lifecycle

        /// <summary>
        /// This async void hook returns at once when isLoaded is already set, so returning to the
        /// page does not reload the form. Otherwise it loads the items inside ExecuteAsync before
        /// calling the base hook.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            if (isLoaded)
                return;

            await ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(parameter);
            });

            base.OnEntered(parameter);
        }

        /// <summary>
        /// Category and task id are read first because the titles, button ids and the
        /// GetInitializeTaskAsync call all depend on them. A missing category defaults to
        /// Appointment and a missing TaskId defaults to 0.
        /// </summary>
        protected async Task OnLoadItemsAsync(object parameter)
        {
            taskId = 0;
            if (parameter is TasksNavigationParameters navigationParameters)
            {
                CalendarCategory = navigationParameters.CalendarCategory ?? WKCalendarCategory.Appointment;
                IsChangeOwmerEnabledFromUser = CalendarCategory == WKCalendarCategory.Deadline;
                taskId = navigationParameters.TaskId ?? 0;
                if (navigationParameters.Case != null)
                {
                    CaseComboBoxSelection.Selected = navigationParameters.Case;
                }
            }

            // Sono in modifica; carico il dettaglio
            if (taskId > 0)
            {
                // Only Task is tested in this branch, so any other category, including
                // Appointment, gets the Deadline translation keys and button ids.
                Title = CalendarCategory == WKCalendarCategory.Task ? translationService.GetString("Task.Edit") : TranslationService.GetString("Deadline.Edit");
                IsEditMode = true;
                ButtonConfirm = CalendarCategory == WKCalendarCategory.Task ? TranslationService.GetString("Task.Save") : TranslationService.GetString("Deadline.Save");
                ButtonLoadingTitle = CalendarCategory == WKCalendarCategory.Task ? TranslationService.GetString("Task.Saving") : TranslationService.GetString("Deadline.Saving");
                IdButtonConfirm = CalendarCategory == WKCalendarCategory.Task ? "TaskForm_Button_Save" : "DeadlineForm_Button_Save";
                // Carico appuntamento
                await LoadTaskAsync(taskId);
            }
            // Creation of task
            else
            {
                // Creation branch: same pattern as edit mode, with the create texts and button
                // ids, and it fetches initialization data without a task id.
                Title = CalendarCategory == WKCalendarCategory.Task ? translationService.GetString("Task.Add") : TranslationService.GetString("Deadline.Add");
                IsEditMode = false;
                ButtonConfirm = CalendarCategory == WKCalendarCategory.Task ? TranslationService.GetString("Task.Create") : TranslationService.GetString("Deadline.Create");
                ButtonLoadingTitle = CalendarCategory == WKCalendarCategory.Task ? TranslationService.GetString("Task.Creating") : TranslationService.GetString("Deadline.Creating");
                IdButtonConfirm = CalendarCategory == WKCalendarCategory.Task ? "TaskForm_Button_Create" : "DeadlineForm_Button_Create";
                // Carico dati per l'appuntamento
                await CreateTaskAsync();
            }

            Types = initializeTask?.AvailableActiviyTypes?.ToList();
            // Linked tasks come from the loaded task when it has any. Otherwise the collection is
            // replaced with a new empty one.
            if (initializeTask?.Task?.LinkedTasks is not null)
            {
                LinkedTasks.UpdateWith(initializeTask?.Task?.LinkedTasks);
            }
            else
            {
                LinkedTasks = new ObservableCollection<CalendarLinkedTaskDto>();
            }
            // Built after LoadTaskAsync so that it binds to the loaded ManagedTask instead of the
            // initial empty DTO. Each change recalculates the linked task due dates.
            DueDate = new ValidatableProperty<TaskFormDto, DateTime?>(ManagedTask, () => ManagedTask.DueDate, () => UpdateLinkedTasksDateAsync());
            // Change callback for the activity type. It overwrites the subject only while it has
            // not been set manually, and it matches the type's color against Colors by hex. It
            // loads locations when the type has a location or a location rule, and copies the
            // type's reminder when one exists.
            SelectedType = new ValidatableProperty<TaskFormDto, CalendarActivityTypeSelectorDto>(ManagedTask, () => ManagedTask.SelectedType, async () =>
            {
                if (!string.IsNullOrWhiteSpace(selectedType?.Value?.Description) && IsManuallySetSubject is false)
                {
                    Subject.Value = SelectedType?.Value?.Description;
                    Subject.ClearErrors();
                }
                if (selectedType?.Value?.Color is not null)
                {
                    CalendarColorDto color = Colors?.FirstOrDefault(it => it.Hex == selectedType?.Value?.Color?.Hex);
                    if (color is not null)
                        SelectedColor = color;
                }
                if (!string.IsNullOrWhiteSpace(selectedType?.Value?.Location) || !string.IsNullOrWhiteSpace(selectedType?.Value?.LocationRule))
                {
                    SelectedLocationValue = selectedType?.Value?.Location;
                    await GetCaseLocationsAsync();
                }
                if (selectedType?.Value?.Reminder is not null)
                {
                    Reminder.Value = selectedType?.Value?.Reminder;
                }
                // Default linked tasks are fetched only once isLoaded is set, so assigning the
                // type during the initial fill does not replace linked tasks that were loaded with
                // the task.
                if (SelectedType?.Value?.Id is not null && isLoaded) // Ha un calendar type selezionato
                {
                    try
                    {
                        // Starts at 0 for "no owner", so the .Value read below never sees null. A
                        // group takes precedence over a member when both are set.
                        long? ownerId = 0;
                        bool isGroup = false;
                        if (OwnerComboBoxSelection?.OfficeMember?.Id > 0)
                        {
                            ownerId = OwnerComboBoxSelection.OfficeMember.Id;
                        }
                        if (OwnerComboBoxSelection?.OfficeMemberGroup?.Id > 0)
                        {
                            ownerId = OwnerComboBoxSelection.OfficeMemberGroup.Id;
                            isGroup = true;
                        }
                        IEnumerable<CalendarLinkedTaskDto> items = await taskService.GetDefaultLinkedTaskAsync(SelectedType.Value.Id, ownerId.Value, isGroup);
                        foreach (CalendarLinkedTaskDto it in items)
                        {
                            // For a group owner, items that come back with only OwnerId set have
                            // that id moved into OwnerGroupId.
                            if (isGroup)
                            {
                                if (!it.OwnerGroupId.HasValue && it.OwnerId.HasValue)
                                {
                                    it.OwnerGroupId = it.OwnerId;
                                    it.OwnerId = null;
                                }
                            }
                            // Same due-date rule as UpdateLinkedTasksDateAsync, applied here
                            // without the deadline check. For example, a parent due on the 10th
                            // with reminder 2 gives the 8th.
                            it.DueDate = DueDate.Value.GetValueOrDefault().AddDays(-it.Reminder.GetValueOrDefault());
                        }

                        LinkedTasks.UpdateWith(items, true);
                    }
                    catch (Exception ex)
                    {
                        await ShowErrorAsync(ex);
                    }
                }
            });
            // The Colors list is filled here, after the type callback is created but before that
            // callback can run on a later type change.
            Colors = initializeTask?.AvailableColors?.ToList();
            // Recomputes the manual flag. With type description "Hearing", typing "Hearing" gives
            // false, typing "Hearing prep" gives true, and clearing the subject gives false, so
            // the next type choice fills it again.
            Subject = new ValidatableProperty<TaskFormDto, string>(ManagedTask, () => ManagedTask.Subject, () =>
            {
                IsManuallySetSubject = !(string.IsNullOrWhiteSpace(Subject?.Value) || Subject?.Value == SelectedType?.Value?.Description);
            });
            Reminder = new ValidatableProperty<TaskFormDto, int?>(ManagedTask, () => ManagedTask.Reminder, null);

            TaskStatuses = initializeTask?.TaskStatuses?.ToList();
            TaskPriorities = initializeTask?.TaskPriorities?.ToList();
            // Assigning the first status goes through the setter, which configures the visibility,
            // label and rule of the fulfilment date.
            SelectedStatus = TaskStatuses?.FirstOrDefault();
            Reminder = new Validatable<int?> { Value = 0 };
            // Both dates start at the current local time; in edit mode SetDataAppointment
            // overwrites them with the task's values.
            DueDate.Value = DateTime.Now.ToLocalTime();
            FulfilmentDate.Value = DateTime.Now.ToLocalTime();
            // SetDataAppointment is async void and is not awaited, so OnLoadItemsAsync can return
            // before the fields are filled.
            SetDataAppointment(taskId == 0);
        }

        #endregion Lifecycle

        /// <summary>
        /// In creation mode it sets the default owner and fresh values. In edit mode it copies
        /// every field from initializeTask.Task. Errors are reported through ShowErrorAsync instead
        /// of being thrown.
        /// </summary>
        protected virtual async void SetDataAppointment(bool isCreation = false)
        {
            try
            {
                Types = initializeTask?.AvailableActiviyTypes?.ToList();
                Colors = initializeTask?.AvailableColors?.ToList();

                if (isCreation)
                {
                    await GetTaskDefaultOwnerAsync();
                    // A fallback is needed when the case-based default owner lookup left the
                    // selection empty, for example when no case is selected. In that case the
                    // owner or group from the initialization data is used.
                    if (OwnerComboBoxSelection.OfficeMember is null && OwnerComboBoxSelection.OfficeMemberGroup is null)
                    {
                        if (initializeTask?.TaskOwner is not null)
                        {
                            OwnerComboBoxSelection.OfficeMember = initializeTask.TaskOwner;
                        }
                        if (initializeTask?.TaskGroup is not null)
                        {
                            OwnerComboBoxSelection.OfficeMemberGroup = initializeTask.TaskGroup;

                        }
                        if (CheckChangeOwmerLinkedTask())
                        {
                            IsChangeOwnerLinkedTaskOpened = true;
                        }
                    }
                    // Creation defaults: both dates set to now, reminder 0, and the first
                    // available color.
                    DueDate.Value = DateTime.Now.ToLocalTime();
                    FulfilmentDate.Value = DateTime.Now.ToLocalTime();
                    Reminder.Value = 0;
                    SelectedColor = Colors?.FirstOrDefault();
                }
                else
                {
                    CaseComboBoxSelection.Selected = initializeTask?.TaskCase;
                    OwnerComboBoxSelection.OfficeMember = initializeTask?.TaskOwner;
                    OwnerComboBoxSelection.OfficeMemberGroup = initializeTask?.TaskGroup;
                    // The type is looked up by the task's type id and falls back to the first
                    // type. Setting SelectedType.Value triggers the type callback, and subject,
                    // reminder and location are assigned after it so the task's own values replace
                    // any type defaults.
                    CalendarActivityTypeSelectorDto selectedType = Types?.FirstOrDefault(it => it.Id == initializeTask?.Task?.Type?.Id);
                    SelectedType.Value = selectedType ?? Types?.FirstOrDefault();
                    Subject.Value = initializeTask?.Task?.Subject;
                    Description = initializeTask?.Task?.Description;
                    DueDate.Value = initializeTask?.Task?.DueDate;
                    Reminder.Value = initializeTask?.Task?.Reminder.GetValueOrDefault();
                    SelectedLocationValue = initializeTask?.Task?.Location;
                    // Priority and status are matched by id, and no match leaves the value null.
                    // Assigning the status also configures the fulfilment date field through its
                    // setter.
                    SelectedPriority = initializeTask?.TaskPriorities?.FirstOrDefault(x => x.Id == initializeTask?.Task?.Priority);
                    SelectedStatus = initializeTask?.TaskStatuses?.FirstOrDefault(x => x.Id == initializeTask?.Task?.TaskStatusID);
                    // The fulfilment date falls back to the current time when the task has none.
                    FulfilmentDate.Value = initializeTask?.Task?.FulfilmentDate ?? DateTime.Now.ToLocalTime();
                    CalendarColorDto calendarColor = Colors?.FirstOrDefault(it => it.Id == initializeTask?.Task?.IdColor);
                    SelectedColor = calendarColor ?? Colors?.FirstOrDefault();
                    IsPrivateTask = initializeTask?.Task?.IsPrivateTask ?? false;
                    // A task that has a parent is shown as linked, and that parent is kept in
                    // CurrentParent.
                    HasLinkedTask = initializeTask?.Task?.Parent is not null;
                    CurrentParent = initializeTask?.Task?.Parent;
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Only for new tasks with a case and no manual owner choice. A returned identity replaces
        /// the owner as a member. With no identity, an existing group is kept and the member
        /// cleared. Otherwise the current user becomes the member.
        /// </summary>
        private async Task GetTaskDefaultOwnerAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    if (taskId > 0 || IsManuallySetOwner || CaseComboBoxSelection?.Selected == null)
                        return;

                    // Captured so the prompt below opens only when the member actually changes.
                    long? precedentOwnerId = OwnerComboBoxSelection?.OfficeMember?.Id;
                    Identity ownerIdenty = await taskService.GetTaskDefaultOwnerAsync(CaseComboBoxSelection.Selected.Id);
                    if (ownerIdenty is not null)
                    {
                        OwnerComboBoxSelection.OfficeMember = ownerIdenty;
                        OwnerComboBoxSelection.OfficeMemberGroup = null;
                    }
                    else if (OwnerComboBoxSelection.OfficeMemberGroup is not null)
                    {
                        // The service proposed no owner but a group is already selected, so the
                        // group is kept and only the member is cleared.
                        OwnerComboBoxSelection.OfficeMember = null;
                    }
                    else
                    {
                        OwnerComboBoxSelection.OfficeMemberGroup = null;
                        // With neither a proposed owner nor a group, the signed-in user becomes
                        // the member owner.
                        OwnerComboBoxSelection.OfficeMember = new Identity(IdentityService.User, false);
                    }
                    // The nested if applies only when the member id differs from before. For
                    // example, member 5 replaced by the group path (member now null) counts as a
                    // change, and on a deadline with linked tasks it opens the prompt.
                    if (OwnerComboBoxSelection.OfficeMember?.Id != precedentOwnerId)
                    if (CheckChangeOwmerLinkedTask())
                    {
                        IsChangeOwnerLinkedTaskOpened = true;
                    }
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }
        /// <summary>
        /// Requires creation mode, a selected case, and a type with a LocationRule. When nothing is
        /// chosen yet and exactly one location comes back, that location is selected automatically.
        /// </summary>
        private async Task GetCaseLocationsAsync()
        {
            try
            {
                if (taskId > 0 || CaseComboBoxSelection == null || CaseComboBoxSelection.Selected == null || SelectedType == null || SelectedType.Value == null || string.IsNullOrWhiteSpace(SelectedType.Value.LocationRule))
                    return;

                IEnumerable<string> item = await appointmentService.GetCaseLocationsAsync(CaseComboBoxSelection.Selected.Id, SelectedType.Value.LocationRule);
                if (item != null)
                {
                    Locations = item.ToList();
                    if (string.IsNullOrWhiteSpace(SelectedLocationValue) && Locations.Count() == 1)
                    {
                        SelectedLocationValue = Locations.First();
                    }
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Fetches initialization data with a null task id for the current category. If the call
        /// fails it shows the error and leaves initializeTask unchanged.
        /// </summary>
        private async Task CreateTaskAsync()
        {
            try
            {
                //Carico appuntamento
                InitializeTaskDto initializeTask = await taskService.GetInitializeTaskAsync((int)calendarCategory, null);
                this.initializeTask = initializeTask;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }
        /// <summary>
        /// The current owner selection and the manual flag are passed on so the linked form can
        /// start from them. Case id 0 is sent when no case is selected. The new item comes back
        /// through LinkedTaskMessage.
        /// </summary>
        private async Task AddNewLinkedTaskAsync()
        {
            await NavigationService.NavigateToAsync("LinkedTaskForm",
                        new LinkedTaskNavigationParameter(
                            linkedTask: null,
                            caseId: CaseComboBoxSelection?.Selected?.Id ?? 0,
                            parentDueDateTask: DueDate.Value.GetValueOrDefault(),
                            officeMemberComboBoxSelection: OwnerComboBoxSelection,
                            isManuallySetOwner: IsManuallySetOwner,
                            isNewTask: true
                        )
                    );
        }
        /// <summary>
        /// The edited item comes back through LinkedTaskMessage, where its TicksCreation lets it
        /// replace OpenedLinkedTask in the list.
        /// </summary>
        private async Task GoToEditLinkedTaskAsync(CalendarLinkedTaskDto linkedTaskDto)
        {
            await NavigationService.NavigateToAsync("LinkedTaskForm",
                        new LinkedTaskNavigationParameter(
                            linkedTask: linkedTaskDto,
                            caseId: CaseComboBoxSelection?.Selected?.Id ?? 0,
                            parentDueDateTask: DueDate.Value.GetValueOrDefault()
                        )
                    );
        }
        /// <summary>
        /// Loads initialization data for the given id and rebuilds ManagedTask from the returned
        /// task. The new DTO is then the one the validatable wrappers bind to.
        /// </summary>
        private async Task LoadTaskAsync(long? taskId = null)
        {
            try
            {
                //Carico appuntamento
                InitializeTaskDto initializeTask = await taskService.GetInitializeTaskAsync((int)calendarCategory, taskId);
                this.initializeTask = initializeTask;
                ManagedTask = new TaskFormDto(this.initializeTask.Task);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }
        /// <summary>
        /// Order of steps: copy the form into ManagedTask, cut dates to whole days, convert them to
        /// the server time zone, then call update (taskId &gt; 0) or create. If the call fails, the
        /// dates are converted back so a retry starts from local values. The finally block always
        /// hides the spinner.
        /// </summary>
        protected virtual async Task<bool> SaveTaskAsync()
        {
            try
            {

                ManagedTask.TaskCategory = (int)calendarCategory;
                // Both ids are copied, and each one is null when that kind of owner is not
                // selected.
                ManagedTask.OwnerId = (int?)OwnerComboBoxSelection?.OfficeMember?.Id;
                ManagedTask.OwnerGroupId = (int?)OwnerComboBoxSelection?.OfficeMemberGroup?.Id;
                ManagedTask.TaskTypeId = (int?)SelectedType.Value.Id;
                ManagedTask.CaseId = (int?)CaseComboBoxSelection?.Selected?.Id;
                ManagedTask.Reminder = Reminder.Value;
                ManagedTask.Location = SelectedLocationValue;
                ManagedTask.Subject = Subject.Value;
                ManagedTask.Description = Description;
                ManagedTask.IdColor = (int?)SelectedColor?.Id;
                ManagedTask.IsPrivateTask = IsPrivateTask;
                // Assigns the same collection instance, so the date conversions below change the
                // very items the form is showing.
                ManagedTask.LinkedTasks = LinkedTasks;
                // Drops the time of day. For example, 14:35 on the 20th becomes the 20th at 00:00.
                ManagedTask.DueDate = new DateTime(DueDate.Value.GetValueOrDefault().Year, DueDate.Value.GetValueOrDefault().Month, DueDate.Value.GetValueOrDefault().Day);
                // The fulfilment date is set only for statuses 13 and 12; for any other status
                // ManagedTask keeps whatever fulfilment date it already held.
                if (SelectedStatus.Id is 13 or 12)
                {
                    ManagedTask.FulfilmentDate = new DateTime(FulfilmentDate.Value.GetValueOrDefault().Year, FulfilmentDate.Value.GetValueOrDefault().Month, FulfilmentDate.Value.GetValueOrDefault().Day);
                }
                ManagedTask.TaskStatusID = SelectedStatus.Id;
                // CreationDate and CreationUserID are stamped on every save, updates included.
                ManagedTask.CreationDate = DateTime.Now.ToLocalTime();
                ManagedTask.CreationUserID = (int)IdentityService.User.IdentityId;
                if (SelectedPriority != null)
                {
                    ManagedTask.Priority = SelectedPriority.Id;
                }
                // A conversion failure has already been shown to the user, and the save stops
                // before any request is sent.
                if (await ConvertTaskToKleosTimeZoneAsync() is false)
                {
                    return false;
                }
                // Modifica
                if (taskId > 0)
                {
                    ApiResponse response = await taskService.TaskFormUpdateAsync(ManagedTask);

                    if (response.Success)
                    {
                        // Other screens are told through SaveTasksMessage that the task list
                        // changed.
                        this.Messenger.Send(new SaveTasksMessage(null));

                        return true;
                    }

                    // Shows the server's message when it has one, and otherwise a generic save
                    // error.
                    await ShowErrorAsync(!string.IsNullOrWhiteSpace(response.Error?.Message) ?
                                                response.Error?.Message :
                                                TranslationService.GetString("Appointment.GenericSaveError"), TranslationService.GetString("Generic.Warning"));
                    // Converts back to local time so the form and its linked tasks show their
                    // original times again.
                    await ConvertTaskToLocalTimeZoneAsync();
                    return false;
                }


                // Inserimento
                ApiResponse response2 = await taskService.TaskFormCreateAsync(ManagedTask);

                if (response2.Success)
                {
                    this.Messenger.Send(new SaveTasksMessage(null));

                    return true;
                }

                await ShowErrorAsync(!string.IsNullOrWhiteSpace(response2.Error?.Message) ?
                                        response2.Error?.Message :
                                        TranslationService.GetString("Appointment.GenericSaveError"), TranslationService.GetString("Generic.Warning"));
                await ConvertTaskToLocalTimeZoneAsync();
                return false;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);

                return false;
            }
            finally
            {
                IsSpinnerVisible = false;
            }
        }

        /// <summary>
        /// Converts every date field of ManagedTask and every linked task due date using the
        /// Utilities helpers. Returns false after showing any exception. The .Value read assumes
        /// the helper returns a value for a linked task date.
        /// </summary>
        public async Task<bool> ConvertTaskToKleosTimeZoneAsync()
        {
            try
            {
                ManagedTask.DueDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedTask.DueDate);
                ManagedTask.ReminderDueDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedTask.ReminderDueDate);
                ManagedTask.FulfilmentDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedTask.FulfilmentDate);
                ManagedTask.CreationDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedTask.CreationDate);
                ManagedTask.EcourtDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedTask.EcourtDate);
                if (ManagedTask?.LinkedTasks?.Count() > 0)
                {
                    foreach (CalendarLinkedTaskDto it in ManagedTask?.LinkedTasks)
                    {
                        it.DueDate = Utilities.ConverteDateTimeToKleosTimeZone(it.DueDate).Value;
                    }
                }
              
                return true;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
                return false;
            }
        }

        /// <summary>
        /// Reverse of ConvertTaskToKleosTimeZoneAsync over the same fields, and it reports failure
        /// in the same way.
        /// </summary>
        public async Task<bool> ConvertTaskToLocalTimeZoneAsync()
        {
            try
            {
                ManagedTask.DueDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedTask.DueDate);
                ManagedTask.ReminderDueDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedTask.ReminderDueDate);
                ManagedTask.FulfilmentDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedTask.FulfilmentDate);
                ManagedTask.CreationDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedTask.CreationDate);
                ManagedTask.EcourtDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedTask.EcourtDate);
                if (ManagedTask?.LinkedTasks?.Count() > 0)
                {
                    foreach (CalendarLinkedTaskDto it in ManagedTask?.LinkedTasks)
                    {
                        it.DueDate = Utilities.ConverteDateTimeToLocalTimeZone(it.DueDate).Value;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
                return false;
            }
        }
        /// <summary>
        /// The owner is always required; the case is required only for deadlines. An error message
        /// that is already set, such as one from a selector, also makes the form invalid. The case
        /// check runs after the owner check, so when both fail the scroll key ends on the case.
        /// </summary>
        protected override bool OnValidateSave(bool isToScroll = true)
        {
            bool isValid = true;

            // Controllo il campo dell'owner
            if (OwnerComboBoxSelection.OfficeMember == null && OwnerComboBoxSelection.OfficeMemberGroup == null && string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                ErrorOwnerMessage = TranslationService.GetString("General.MandatoryField");
            }

            if (!string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                isValid = false;
                // The key is cleared first so that assigning the same key as the previous time
                // still counts as a change.
                SelectedScrollKey = string.Empty;
                SelectedScrollKey = nameof(OwnerComboBoxSelection);
            }

            // Controllo il campo del caso
            if (CaseComboBoxSelection.Selected == null && string.IsNullOrWhiteSpace(ErrorCaseMessage) && calendarCategory == WKCalendarCategory.Deadline)
            {
                ErrorCaseMessage = TranslationService.GetString("General.MandatoryField");
            }

            if (!string.IsNullOrWhiteSpace(ErrorCaseMessage))
            {
                isValid = false;
                SelectedScrollKey = string.Empty;
                SelectedScrollKey = nameof(CaseComboBoxSelection);
            }

            // Controllo degli altri campi
            bool validationOutput = base.OnValidateSave(isValid);

            return isValid && validationOutput;
        }

        /// <summary>
        /// The base save step runs only after SaveTaskAsync reports success, all inside the loading
        /// wrapper.
        /// </summary>
        protected override async Task OnSaveAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                if (await this.SaveTaskAsync())
                {
                    await base.OnSaveAsync();
                }
            });
        }

        /// <summary>
        /// Both actions close the menu first and then act on OpenedLinkedTask, which
        /// OpenMenuTasksAsync set.
        /// </summary>
        private async Task ActionSelectedAsync(ActionMenuItem<TasksActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case TasksActionType.Edit:
                    IsMenuTasksOpened = false;

                    await GoToEditLinkedTaskAsync(OpenedLinkedTask);
                    break;

                case TasksActionType.Delete:
                    IsMenuTasksOpened = false;

                    await DeleteLinkedTaskAsync();
                    break;
            }
        }

        /// <summary>
        /// Removes the item only from the local collection. The removal reaches the server with the
        /// next save, through ManagedTask.LinkedTasks.
        /// </summary>
        private Task DeleteLinkedTaskAsync()
        {
            if (OpenedLinkedTask is not null)
            {
                LinkedTasks.Remove(OpenedLinkedTask);
                RefreshListFirstItem();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears the flag on every item. The First predicate then assigns true and returns true,
        /// so First stops on the first element and marks only that one.
        /// </summary>
        private void RefreshListFirstItem()
        {
            if (LinkedTasks.Any())
            {
                LinkedTasks.ForEach(it => it.IsFirstItem = false);
                LinkedTasks.First(it => it.IsFirstItem = true);
            }
        }

        /// <summary>
        /// Remembers which linked task the menu acts on and rebuilds the menu items from scratch
        /// each time, with Edit and Delete entries using translated titles.
        /// </summary>
        private Task OpenMenuTasksAsync(CalendarLinkedTaskDto linkedTask)
        {
            OpenedLinkedTask = linkedTask;
            MenuItemsTasks.Clear();
            // Costruire il menu
            MenuItemsTasks.Add(new ActionMenuItem<TasksActionType>(TasksActionType.Edit, "ActionMenu_LinkedTask_Edit", "CreateTasksAndDeadlines", TranslationService.GetString("Case.Tasks.Edit"), "\uEB56", "wk-icons.ttf", true, true));
            MenuItemsTasks.Add(new ActionMenuItem<TasksActionType>(TasksActionType.Delete, "ActionMenu_LinkedTask_Delete", "CreateTasksAndDeadlines", TranslationService.GetString("Case.Tasks.Delete"), "\uEB84", "wk-icons.ttf", true, true));

            if (MenuItemsTasks.Count > 0)
            {
                IsMenuTasksOpened = true;
            }


            return Task.CompletedTask;
        }
        #endregion Methods
    }
}
