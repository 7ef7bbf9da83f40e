/*
 * Runs a form that creates or edits one task linked to a parent item, holding its values in a
 * CalendarLinkedTaskDto. On first entry, OnLoadItemsAsync reads the navigation parameter, picks
 * default owners and fetches the activity types and statuses for the linked category. It then
 * binds the validatable fields to the DTO and calls SetDataAppointment, which fills the fields
 * with defaults for a new task or with the DTO's stored values. Owner choices arrive through the
 * messenger from a selector page. On save, OnValidateSave checks the owner as well as the base
 * rules, and SaveLinkedTaskAsync copies the form into the DTO and sends it as a LinkedTaskMessage;
 * it calls no service, and OnSaveAsync then navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Task;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class LinkedTaskFormViewModel : WKFormViewModelLegalBase
    {
        protected readonly ITranslationService translationService;
        protected readonly AppointmentService appointmentService;
        protected readonly TaskService taskService;
        /// <summary>
        /// The reminder callback always subtracts from this fixed value rather than from the
        /// current DueDate, so changing the reminder several times never adds up offsets.
        /// </summary>
        public DateTime OriginDueDate { get; set; } // utile per calcolare dueDate a partire da reminder
        /// <summary>
        /// Case id from the navigation parameter; 0 makes GetTaskDefaultOwnerAsync skip the server
        /// lookup.
        /// </summary>
        protected long caseId;
        private bool isEditMode;
        public bool IsEditMode
        {
            get => this.isEditMode;
            set => this.SetProperty(ref this.isEditMode, value);
        }
        private bool isNewLinked;
        public bool IsNewLinked
        {
            get => this.isNewLinked;
            set => this.SetProperty(ref this.isNewLinked, value);
        }
        private bool hasLinkedtask;
        public bool HasLinkedTask
        {
            get => this.hasLinkedtask;
            set => this.SetProperty(ref this.hasLinkedtask, value);
        }
        private string textButtonConfirm;
        public string TextButtonConfirm
        {
            get => this.textButtonConfirm;
            set => this.SetProperty(ref this.textButtonConfirm, value);
        }       
        private CalendarParentTaskDto currentParent;
        public CalendarParentTaskDto CurrentParent
        {
            get => this.currentParent;
            set => this.SetProperty(ref this.currentParent, value);
        }
        /// <summary>
        /// Replaced in OnLoadItemsAsync by the linked task passed in, or by a new DTO, before
        /// SelectedType and Reminder are bound to it.
        /// </summary>
        public CalendarLinkedTaskDto CurrentCalendarLinkedTaskDto { get; set; } = new CalendarLinkedTaskDto();
        /// <summary>
        /// Lookup data from GetInitializeTaskAsync: activity types, statuses and, in LoadTaskAsync,
        /// the task itself. A failed fetch leaves the earlier instance in place.
        /// </summary>
        public InitializeTaskDto initializeLinkedTask = new InitializeTaskDto();
        private TaskFormDto managedTask = new TaskFormDto();
        private OfficeMemberComboBoxSelection ownerComboBoxSelection = new OfficeMemberComboBoxSelection();
        public OfficeMemberComboBoxSelection OwnerComboBoxSelection
        {
            get => this.ownerComboBoxSelection;
            set => this.SetProperty(ref this.ownerComboBoxSelection, value);
        }
        /// <summary>
        /// 0 marks a new linked task; OnLoadItemsAsync resets it before reading the parameter and
        /// SaveLinkedTaskAsync derives IsNewLinkedTask from it.
        /// </summary>
        protected long? taskId = 0;
        /// <summary>
        /// Fallback owner, used when the case gives no default or the lookup is skipped; set
        /// together with defaultGroup in OnLoadItemsAsync.
        /// </summary>
        private Identity defaultOfficeMember;
        private IdentityGroup defaultGroup;
        /// <summary>
        /// True once an owner has been chosen, by the selector message or the navigation parameter;
        /// it stops GetTaskDefaultOwnerAsync from replacing that choice with the case default.
        /// </summary>
        private bool IsManuallySetOwner = false;
        private bool isOwenerSelectorPageOpen;
        public bool IsOwenerSelectorPageOpen
        {
            get => this.isOwenerSelectorPageOpen;
            set => this.SetProperty(ref this.isOwenerSelectorPageOpen, value);
        }
        private string errorOwnerMessage;
        public string ErrorOwnerMessage
        {
            get => this.errorOwnerMessage;
            set => this.SetProperty(ref this.errorOwnerMessage, value);
        }
        private bool isPartecipantSelectorPageOpen;
        public bool IsPartecipantSelectorPageOpen
        {
            get => this.isPartecipantSelectorPageOpen;
            set => this.SetProperty(ref this.isPartecipantSelectorPageOpen, value);
        }
        protected Validatable<CalendarActivityTypeSelectorDto> selectedType;
        public Validatable<CalendarActivityTypeSelectorDto> SelectedType
        {
            get => this.selectedType;
            set => this.SetProperty(ref this.selectedType, value);
        }
        private Validatable<string> subject;
        public Validatable<string> Subject
        {
            get => this.subject;
            set => this.SetProperty(ref this.subject, value);
        }
        private string description;
        public string Description
        {
            get => this.description;
            set => this.SetProperty(ref this.description, value);
        }
        private Validatable<DateTime?> dueDate;
        public Validatable<DateTime?> DueDate
        {
            get => this.dueDate;
            set => this.SetProperty(ref this.dueDate, value);
        }
        /// <summary>
        /// Created at declaration, unlike DueDate, because SetDataAppointment assigns its Value
        /// without creating the wrapper.
        /// </summary>
        private Validatable<DateTime?> fulfilmentDate = new Validatable<DateTime?>();
        public Validatable<DateTime?> FulfilmentDate
        {
            get => this.fulfilmentDate;
            set => this.SetProperty(ref this.fulfilmentDate, value);
        }
        private Validatable<int?> reminder;
        public Validatable<int?> Reminder
        {
            get => this.reminder;
            set => this.SetProperty(ref this.reminder, value);
        }
        private IList<CalendarParticipantSelectorDto> participants;
        public IList<CalendarParticipantSelectorDto> Participants
        {
            get => this.participants;
            set => this.SetProperty(ref this.participants, value);
        }
        private bool isPrivateTask;
        private int? idColor;
        private IList<CalendarActivityTypeSelectorDto> types;
        public IList<CalendarActivityTypeSelectorDto> Types
        {
            get => this.types;
            set => this.SetProperty(ref this.types, value);
        }
        private IList<string> locations;
        private string selectedLocation;
        public string SelectedLocation
        {
            get => this.selectedLocation;
            set => this.SetProperty(ref this.selectedLocation, value);
        }
        private string selectedLocationValue;
        public string SelectedLocationValue
        {
            get => this.selectedLocationValue;
            set => this.SetProperty(ref this.selectedLocationValue, value);
        }
        private IList<CalendarColorDto> colors;
        private CalendarColorDto selectedColor;
        public CalendarColorDto SelectedColor 
        { 
            get => this.selectedColor; 
            set => this.SetProperty(ref this.selectedColor, value); 
        }
        private readonly IsNotNullOrEmptyRule<DateTime?> isNotNullOrEmptyRuleFulfilmentDate = new IsNotNullOrEmptyRule<DateTime?>();
        public IEnumerable<ItemFilter<TaskStatusSelectorDto>> TaskStatusOptions { get; set; }
        private ItemFilter<TaskStatusSelectorDto> selectedTaskStatusOption;
        public ItemFilter<TaskStatusSelectorDto> SelectedTaskStatusOption
        {
            get => this.selectedTaskStatusOption;
            set => this.SetProperty(ref this.selectedTaskStatusOption, value);
        }
        private IList<TaskStatusSelectorDto> taskStatuses;
        public IList<TaskStatusSelectorDto> TaskStatuses
        {
            get => this.taskStatuses;
            set => this.SetProperty(ref this.taskStatuses, value);
        }
        private TaskStatusSelectorDto selectedStatus;
        public TaskStatusSelectorDto SelectedStatus
        {
            get => this.selectedStatus;
            set => this.SetProperty(ref this.selectedStatus, value);
        }
        private string labelDateStatus;
        public string LabelDateStatus
        {
            get => this.labelDateStatus;
            set => this.SetProperty(ref this.labelDateStatus, value);
        }
        private IList<TaskPriorityDto> taskPriorities;
        public IList<TaskPriorityDto> TaskPriorities
        {
            get => this.taskPriorities;
            set => this.SetProperty(ref this.taskPriorities, value);
        }
        private TaskPriorityDto selectedPriority;
        public TaskPriorityDto SelectedPriority 
        { 
            get => this.selectedPriority; 
            set => this.SetProperty(ref this.selectedPriority, value); 
        }
        private WKCalendarCategory? calendarCategory;
        public WKCalendarCategory? CalendarCategory
        {
            get => this.calendarCategory;
            set => this.SetProperty(ref this.calendarCategory, value);
        }
        public LinkedTaskFormViewModel(
            ITranslationService translationService,
            AppointmentService appointmentService,
            TaskService taskService
            )
        {
            this.translationService = translationService;
            this.appointmentService = appointmentService;
            this.taskService = taskService;
            // Register the listener
            Messenger.Register<object, OfficeMemberSelectorMessage>(this, (_, message) =>
            {
                // Only messages tagged with this form's selector id are handled, so selections
                // made for other forms leave this owner untouched.
                if (message.Value?.IdSelector == "LinkedTaskForm_OfficeMember")
                {
                    // Both slots are cleared first so an earlier group can't stay beside a newly
                    // picked member. Setting IsManuallySetOwner keeps the default-owner lookup
                    // from overriding the pick, and clearing the error lets OnValidateSave pass
                    // its owner check.
                    OwnerComboBoxSelection.OfficeMember = null;
                    OwnerComboBoxSelection.OfficeMemberGroup = null;
                    IsManuallySetOwner = true;
                    OwnerComboBoxSelection.OfficeMember = message.Value?.SelectedItem;
                    OwnerComboBoxSelection.OfficeMemberGroup = message.Value?.SelectedGroup;
                    ErrorOwnerMessage = string.Empty;
                }
            });
        }
        public TaskFormDto ManagedTask
        {
            get => this.managedTask;
            set => this.SetProperty(ref this.managedTask, value);
        }
        /// <summary>
        /// async void entry point. Once isLoaded is set, later entries return at once and keep the
        /// form's current values instead of loading again.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            if (isLoaded)
            {
                return;
            }
            await ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(parameter);
            });
            base.OnEntered(parameter);
        }
        protected async Task OnLoadItemsAsync(object parameter)
        {
            // A fresh DueDate wrapper and a taskId of 0 come first, so a parameter of another type
            // leaves an empty, non-edit form.
            this.DueDate = new Validatable<DateTime?>();
            this.taskId = 0;
            if (parameter is LinkedTaskNavigationParameter navigationParameter)
            {
                this.caseId = navigationParameter.caseId;
                this.DueDate.Value = navigationParameter.DueDate;
                this.OriginDueDate = navigationParameter.DueDate;
                var linkedParent = navigationParameter.LinkedTask;
                // A passed linked task means edit mode, and its Id becomes taskId; with none,
                // taskId stays 0.
                this.IsEditMode = linkedParent is not null;
                this.taskId = linkedParent?.Id ?? 0;
                
                // An owner selection in the parameter wins, a member before a group. If it carries
                // neither, the previous defaults stay. Without a selection, the current user
                // becomes the default member.
                if (navigationParameter?.OfficeMemberComboBoxSelection is not null)
                {
                    if (navigationParameter?.OfficeMemberComboBoxSelection?.OfficeMember is not null)
                    {
                        this.defaultOfficeMember = navigationParameter.OfficeMemberComboBoxSelection.OfficeMember;
                        this.defaultGroup = null;
                    }
                    else if (navigationParameter?.OfficeMemberComboBoxSelection?.OfficeMemberGroup is not null)
                    {
                        this.defaultGroup = navigationParameter.OfficeMemberComboBoxSelection.OfficeMemberGroup;
                        this.defaultOfficeMember = null;
                    }
                }
                else
                {
                    this.defaultOfficeMember = new Identity(this.IdentityService.User);
                }
                // Copied from the parameter so a choice made earlier is not overwritten by the
                // case default.
                this.IsManuallySetOwner = navigationParameter.IsManuallySetOwner;
                this.OwnerComboBoxSelection.OfficeMember = this.defaultOfficeMember;
                this.OwnerComboBoxSelection.OfficeMemberGroup = this.defaultGroup;

                this.IsNewLinked = navigationParameter.IsNewLinked;                
                this.CurrentCalendarLinkedTaskDto = linkedParent ?? new CalendarLinkedTaskDto();
            }

            // TITLE & DESCRIPTION
            if (IsEditMode)
            {
                // Both modes fetch the same lookup data through CreateTaskAsync; only the titles
                // and button texts differ.
                this.Title = translationService.GetString("Task.EditLinked");
                this.ButtonConfirm = TranslationService.GetString("Task.SaveLinked");
                this.ButtonLoadingTitle = TranslationService.GetString("Task.SavingLinked");
                await CreateTaskAsync();
            }
            else
            {  
                this.Title = translationService.GetString("Task.AddLinked");
                this.ButtonConfirm = translationService.GetString("Task.CreateLinked");
                this.ButtonLoadingTitle = TranslationService.GetString("Task.CreatingLinked");

                await CreateTaskAsync();
            }            

            // The lists come from the data just fetched; the first status is a default that
            // SetDataAppointment may replace for an existing task.
            Types = initializeLinkedTask?.AvailableActiviyTypes?.ToList();
            TaskStatuses = initializeLinkedTask?.TaskStatuses?.ToList();
            SelectedStatus = TaskStatuses?.FirstOrDefault();
            // SelectedType and Reminder are rebuilt here, bound to the DTO that the parameter
            // handling above has just set.
            SelectedType = new ValidatableProperty<CalendarLinkedTaskDto, CalendarActivityTypeSelectorDto>(CurrentCalendarLinkedTaskDto, () => CurrentCalendarLinkedTaskDto.SelectedType);
            // Reminder counts days before OriginDueDate, and its callback keeps DueDate in step.
            Reminder = new ValidatableProperty<CalendarLinkedTaskDto, int?>(CurrentCalendarLinkedTaskDto, () => CurrentCalendarLinkedTaskDto.Reminder, () =>
            {
                // With a reminder of 3, DueDate becomes OriginDueDate three days earlier. A null
                // reminder restores OriginDueDate, and 0 gives the same date through AddDays(-0).
                if (Reminder.Value != default)
                {
                    double days = -((double)Reminder.Value);
                    DueDate.Value = OriginDueDate.AddDays(days);
                }
                else
                {
                    DueDate.Value = OriginDueDate;
                }
            });

            // A task counts as new only with no id and no creation ticks. SaveLinkedTaskAsync
            // stamps ticks on create, so a linked task made here earlier but still without an id
            // reopens with its own values rather than defaults.
            SetDataAppointment(this.taskId == 0 && CurrentCalendarLinkedTaskDto.TicksCreation == 0);
        }
        /// <summary>
        /// The required fields are SelectedType, Reminder and DueDate. The owner has no validatable
        /// wrapper and is checked in OnValidateSave instead.
        /// </summary>
        public override void AddValidations()
        {
            SetValidationRules(true);
        }
        /// <summary>
        /// Rules are added only when isInit is true; a call without it adds nothing.
        /// </summary>
        private void SetValidationRules(bool isInit = false)
        {
            if (isInit)
            {
                AddValidationRule(SelectedType, new IsNotNullOrEmptyRule<CalendarActivityTypeSelectorDto>());
                AddValidationRule(Reminder, new IsNotNullOrEmptyRule<int?>());
                AddValidationRule(DueDate, new IsNotNullOrEmptyRule<DateTime?>());
            }
        }        
        /// <summary>
        /// async void, so OnLoadItemsAsync doesn't wait for it: the owner lookup can finish after
        /// loading returns, and failures are shown through ShowErrorAsync instead of being thrown
        /// to the caller.
        /// </summary>
        protected virtual async void SetDataAppointment(bool isCreation = false)
        {
            try
            {
                this.Types = initializeLinkedTask?.AvailableActiviyTypes?.ToList();
                // Defaults apply only to a new task that the parameter flags as new linked and the
                // DTO doesn't already mark as new; any other case loads the DTO's stored values.
                if (isCreation && !this.CurrentCalendarLinkedTaskDto.IsNewLinkedTask && IsNewLinked)
                {
                    await GetTaskDefaultOwnerAsync();

                    // If the lookup was skipped or left both slots empty, the default member is
                    // used.
                    if (this.OwnerComboBoxSelection.OfficeMember is null && this.OwnerComboBoxSelection.OfficeMemberGroup is null)
                    {
                        this.OwnerComboBoxSelection.OfficeMember = this.defaultOfficeMember;
                        this.OwnerComboBoxSelection.OfficeMemberGroup = null;
                    }
                    // Reminder starts at 0, which through the reminder callback corresponds to
                    // DueDate equal to OriginDueDate.
                    this.FulfilmentDate.Value = System.DateTime.Now.ToLocalTime();
                    this.Reminder.Value = 0;
                }
                else
                {
                    // Owner Member
                    if (CurrentCalendarLinkedTaskDto.OwnerId > 0)
                    {
                        var ownermember = new Identity
                        {
                            Id = CurrentCalendarLinkedTaskDto.OwnerId.Value,
                            ColorHex = CurrentCalendarLinkedTaskDto.OwnerColorHex,
                            FirstName = CurrentCalendarLinkedTaskDto.OwnerFirstName,
                            MiddleName = CurrentCalendarLinkedTaskDto.OwnerMiddleName,
                            LastName = CurrentCalendarLinkedTaskDto.OwnerLastName
                        };
                        this.OwnerComboBoxSelection.OfficeMember = ownermember;
                        this.OwnerComboBoxSelection.OfficeMemberGroup = null;
                    }
                    // OwnerGroup
                    if (CurrentCalendarLinkedTaskDto.OwnerGroupId > 0)
                    {
                        var ownergroup = new IdentityGroup
                        {
                            Id = CurrentCalendarLinkedTaskDto.OwnerGroupId.Value,
                            Name = CurrentCalendarLinkedTaskDto.OwnerFullName,
                        };
                        this.OwnerComboBoxSelection.OfficeMemberGroup = ownergroup;
                        this.OwnerComboBoxSelection.OfficeMember = null;
                    }
                    // Types
                    var type = this.Types?.FirstOrDefault(it => it.Id == CurrentCalendarLinkedTaskDto.TaskTypeId);
                    this.SelectedType.Value = type ?? this.Types?.FirstOrDefault();
                    // Subject/Description
                    this.Description = CurrentCalendarLinkedTaskDto.Subject;
                    // DueDate
                    this.DueDate.Value = CurrentCalendarLinkedTaskDto.DueDate;
                    // Reminder
                    this.Reminder.Value = CurrentCalendarLinkedTaskDto.Reminder ?? default;
                    // TaskStatuses
                    this.SelectedStatus = this.initializeLinkedTask?.TaskStatuses?.FirstOrDefault(x => x.Id == CurrentCalendarLinkedTaskDto.TaskStatusID);
                }
            }
            catch (Exception e)
            {
                await this.ShowErrorAsync(e);
            }
        }

        /// <summary>
        /// Asks the task service for the case's default owner unless one was already chosen or
        /// caseId is 0. A null answer falls back to the defaults from OnLoadItemsAsync, and errors
        /// are shown inside the loading wrapper.
        /// </summary>
        private async Task GetTaskDefaultOwnerAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    if (IsManuallySetOwner || caseId == 0)
                        return;

                    var defaultOwner = await taskService.GetTaskDefaultOwnerAsync(caseId);
                    if (defaultOwner is not null)
                    {
                        this.OwnerComboBoxSelection.OfficeMember = defaultOwner;
                        this.OwnerComboBoxSelection.OfficeMemberGroup = null;
                    }
                    else
                    {
                        this.OwnerComboBoxSelection.OfficeMember = this.defaultOfficeMember;
                        this.OwnerComboBoxSelection.OfficeMemberGroup = this.defaultGroup;
                    }
                }
                catch (Exception e)
                {
                    await this.ShowErrorAsync(e);
                }
            });
        }

        /// <summary>
        /// Fetches lookup data for the linked category without a task id. On failure the error is
        /// shown and initializeLinkedTask keeps its previous instance, which the type and status
        /// lists are then read from.
        /// </summary>
        private async Task CreateTaskAsync()
        {
            try
            {
                var initializeLinkedTask = await this.taskService.GetInitializeTaskAsync((long)WKCalendarCategory.LKD);
                this.initializeLinkedTask = initializeLinkedTask;

            }
            catch (Exception e)
            {
                await this.ShowErrorAsync(e);

            }
        }

        /// <summary>
        /// Fetches lookup data for a given task id and wraps the returned task in a new TaskFormDto
        /// held as ManagedTask.
        /// </summary>
        private async Task LoadTaskAsync(long? taskId = null, bool isNewLinkedTask = false)
        {
            try
            {
                var initializeLinkedTask = await this.taskService.GetInitializeTaskAsync((long)WKCalendarCategory.LKD, taskId);
                this.initializeLinkedTask = initializeLinkedTask;
                this.ManagedTask = new TaskFormDto(this.initializeLinkedTask.Task);

            }
            catch (Exception e)
            {
                await this.ShowErrorAsync(e);

            }
        }

        /// <summary>
        /// isError holds true while the owner check passes. A missing owner sets the
        /// mandatory-field message only if none is shown yet. Any non-empty message fails the
        /// check, and within this class only the selector message clears it. The base validation
        /// runs either way, so other field errors show too, and both checks must pass.
        /// </summary>
        protected override bool OnValidateSave(bool isToScroll = true)
        {
            bool isError = true;
            if(OwnerComboBoxSelection.OfficeMember is null && OwnerComboBoxSelection.OfficeMemberGroup is null && string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                ErrorOwnerMessage = TranslationService.GetString("General.MandatoryField");
            }
            if(!string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                isError = false;
            }
            
            var result =  base.OnValidateSave(isError);
            return isError && result;
        }

        /// <summary>
        /// Navigates back only after the DTO was sent; a failed save keeps the form open with its
        /// error shown.
        /// </summary>
        protected override async Task OnSaveAsync()
        {
            var result = await SaveLinkedTaskAsync();
            if (result)
            {
                await OnBackButtonPressedAsync();
            }
        }
        /// <summary>
        /// Copies the form into CurrentCalendarLinkedTaskDto and publishes it. Any exception is
        /// shown and returns false; for example, a null SelectedType value makes the Id read throw,
        /// and a null Reminder value makes the int cast throw.
        /// </summary>
        protected virtual async Task<bool> SaveLinkedTaskAsync()
        {
            try
            {
                // When the owner is a group, every member field here becomes null, except the
                // full name, which then holds the group name.
                CurrentCalendarLinkedTaskDto.OwnerId = (int?)OwnerComboBoxSelection?.OfficeMember?.Id;
                CurrentCalendarLinkedTaskDto.OwnerGroupId = (int?)OwnerComboBoxSelection?.OfficeMemberGroup?.Id;
                CurrentCalendarLinkedTaskDto.OwnerFirstName = OwnerComboBoxSelection?.OfficeMember?.FirstName;
                CurrentCalendarLinkedTaskDto.OwnerMiddleName = OwnerComboBoxSelection?.OfficeMember?.MiddleName;
                CurrentCalendarLinkedTaskDto.OwnerLastName = OwnerComboBoxSelection?.OfficeMember?.LastName;
                CurrentCalendarLinkedTaskDto.OwnerFullName = OwnerComboBoxSelection?.OfficeMember?.FullName ?? OwnerComboBoxSelection?.OfficeMemberGroup?.Name;
                CurrentCalendarLinkedTaskDto.OwnerColorHex = OwnerComboBoxSelection?.OfficeMember?.ColorHex;
                CurrentCalendarLinkedTaskDto.TaskTypeId = SelectedType.Value.Id;
                CurrentCalendarLinkedTaskDto.Reminder = (int)Reminder.Value;
                CurrentCalendarLinkedTaskDto.IdColor = (int?)SelectedType?.Value?.Color?.Id;
                CurrentCalendarLinkedTaskDto.TaskTypeName = SelectedType.Value.Description;
                CurrentCalendarLinkedTaskDto.Subject = Description;
                // The color comes from the matching entry in the fetched type list. A type without
                // a color falls back to the WkGray3 style color.
                CurrentCalendarLinkedTaskDto.ColorHex = initializeLinkedTask.AvailableActiviyTypes.FirstOrDefault(x => x.Id == SelectedType.Value.Id).Color?.Hex ?? Utilities.GetColorFromStyleKey("WkGray3").ToHex();
                // Only the date part is kept, so any time of day becomes midnight; a null DueDate
                // yields the date of DateTime.MinValue.
                CurrentCalendarLinkedTaskDto.DueDate = new DateTime(DueDate.Value.GetValueOrDefault().Year, DueDate.Value.GetValueOrDefault().Month, DueDate.Value.GetValueOrDefault().Day);
                CurrentCalendarLinkedTaskDto.TaskStatusID = SelectedStatus.Id;
                // On create, the DTO gets creation ticks, which later make OnLoadItemsAsync treat
                // it as existing. Its id is taskId, which OnLoadItemsAsync leaves at 0 when no
                // linked task was passed.
                if (IsEditMode == false)
                {
                    CurrentCalendarLinkedTaskDto.TicksCreation = DateTime.Now.Ticks;
                    CurrentCalendarLinkedTaskDto.Id = (int)taskId;
                }
                // SetDataAppointment reads this flag, so reopening a task that has no server id
                // yet loads its values instead of defaults.
                CurrentCalendarLinkedTaskDto.IsNewLinkedTask = taskId == 0;

                // Sending the message is the only output here; nothing in this method persists the
                // task.
                Messenger.Send(new LinkedTaskMessage(CurrentCalendarLinkedTaskDto));

                return true;

            }
            catch (Exception e)
            {
                await ShowErrorAsync(e);
                return false;
            }
            finally
            {
                // The spinner is hidden whether the save succeeded or failed.
                this.IsSpinnerVisible = false;
            }
        }

    }
}
