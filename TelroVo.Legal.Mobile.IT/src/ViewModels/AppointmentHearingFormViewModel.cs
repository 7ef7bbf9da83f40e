/*
 * Drives a form that creates or edits a calendar appointment or a hearing, extending a base form
 * view model with an IT-specific DTO that adds a court order, an origin date and a status. Loading
 * fetches initialization data from the appointment service. It then builds validatable wrappers
 * whose change callbacks keep the start and end date and time fields in step, and fills the form
 * either with defaults or with the loaded appointment. Two shared flags, isCheckDateEnable and
 * isChangeDeltaEnable, gate those callbacks so bulk or programmatic writes neither cascade nor
 * reset the remembered duration. Saving copies the form into the DTO, converts its dates to
 * another time zone, sends a create or update, and on success broadcasts a
 * SaveAppointmentHearingMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Legal.Mobile.IT.Models;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Participant;
using TelroVo.Legal.Mobile.Services;
using AppointmentFormDto = TelroVo.Legal.Mobile.IT.Models.AppointmentFormDto;
using InitializeAppointmentDto = TelroVo.Legal.Mobile.IT.Models.InitializeAppointmentDto;

namespace TelroVo.Legal.Mobile.IT.ViewModels
{
    /// <summary>
    /// Start, end and time wrappers bind to the base class's ManagedAppointment, while type,
    /// subject and origin date bind to managedAppointmentIT, which is the only object passed to the
    /// service when saving.
    /// </summary>
    public class AppointmentHearingFormViewModel : Legal.Mobile.ViewModels.AppointmentHearingFormViewModel
    {
        #region Members

        /// <summary>
        /// Identifier of the scheduled appointment status
        /// </summary>
        private const int ScheduledStatusId = 15;

        /// <summary>
        /// Initilize appointment from API
        /// </summary>
        protected InitializeAppointmentDto initializeAppointmentIT;

        /// <summary>
        /// Current new/editable Appoiuntment
        /// </summary>
        protected AppointmentFormDto managedAppointmentIT = new AppointmentFormDto();

        /// <summary>
        /// Free-text court order, filled from the loaded appointment when editing and copied into
        /// managedAppointmentIT only when saving.
        /// </summary>
        private string courtOrder;

        /// <summary>
        /// Wrapper around managedAppointmentIT.OriginDate, recreated on every load, so it is null
        /// until OnLoadItemsAsync has built it.
        /// </summary>
        private Validatable<DateTime?> originDate;

        /// <summary>
        /// Chosen status; its Id becomes AppointmentStatusID on save, and a null selection sends no
        /// status id.
        /// </summary>
        private CalendarAppointmentStatusSelectorDto selectedStatus;

        #endregion

        #region Properties

        /// <summary>
        /// Operations witn Appointment
        /// </summary>
        public AppointmentFormDto ManagedAppointmentIT
        {
            get => managedAppointmentIT;
            // Raises a change notification, which matters when LoadAppointmentAsync swaps in a
            // freshly built DTO.
            set => SetProperty(ref managedAppointmentIT, value);
        }

        /// <summary>
        /// Bound to the form; SetDataAppointment fills it when editing and leaves it as it is when
        /// creating.
        /// </summary>
        public string CourtOrder
        {
            get => courtOrder;
            set => SetProperty(ref courtOrder, value);
        }

        /// <summary>
        /// Set to the current local time for a new appointment; the value it stores goes through
        /// the same time-zone conversion as start and end when saving.
        /// </summary>
        public Validatable<DateTime?> OriginDate
        {
            get => originDate;
            set => SetProperty(ref originDate, value);
        }

        /// <summary>
        /// Current Appointment status
        /// </summary>
        public CalendarAppointmentStatusSelectorDto SelectedStatus
        {
            get => selectedStatus;
            set => SetProperty(ref selectedStatus, value);
        }

        /// <summary>
        /// List of available Opoitnemtn stats
        /// </summary>
        public ObservableCollection<CalendarAppointmentStatusSelectorDto> Statuses { get; set; } = new ObservableCollection<CalendarAppointmentStatusSelectorDto>();

        #endregion

        #region Constructors

        /// <summary>
        /// Every remote call in this class goes through the AppointmentService passed to the base
        /// class and read back through appointmentService.
        /// </summary>
        public AppointmentHearingFormViewModel(AppointmentService appointmentService) : base(appointmentService)
        {

        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Load Items in Page
        /// </summary>
        protected override async Task OnLoadItemsAsync(object parameter)
        {
            // Order matters here: initialization data is fetched first, because
            // LoadAppointmentAsync replaces ManagedAppointmentIT and the wrappers built below must
            // bind to the replacement; SetDataAppointment runs last so its writes land on the
            // fresh wrappers. Any exception is shown and leaves the form partly set up.
            try
            {
                // Reset so that a navigation without an id is treated as a new appointment rather
                // than keeping an earlier id.
                appointmentId = 0;

                // check navigation parameters
                if (parameter is AppointmentHearingNavigationParameters navigationParameters)
                {
                    // get id appointment
                    if (navigationParameters.CalendarCategory.HasValue)
                        CalendarCategory = navigationParameters.CalendarCategory;

                    // A missing id becomes 0, which selects the create branch below.
                    appointmentId = navigationParameters.AppointmentId ?? 0;

                    // get case if presente
                    if (navigationParameters.Case != null)
                        CaseComboBoxSelection.Selected = navigationParameters.Case;
                }

                // Any positive id means editing; the category only switches the translated texts
                // and automation ids between the hearing and appointment variants.
                if (appointmentId > 0)
                {
                    this.Title = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Edit") : TranslationService.GetString("Appointment.Edit");
                    this.ButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Save") : TranslationService.GetString("Appointment.Save");
                    this.ButtonLoadingTitle = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Saving") : TranslationService.GetString("Appointment.Saving");
                    this.IdButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? "HearingForm_Button_Save" : "AppointmentForm_Button_Save";

                    // load appointment datas from remote
                    await LoadAppointmentAsync(appointmentId);
                }
                else
                {
                    // Same hearing check as the edit branch, picking the Add/Create texts instead.
                    this.Title = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Add") : TranslationService.GetString("Appointment.Add");
                    this.ButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Create") : TranslationService.GetString("Appointment.Create");
                    this.ButtonLoadingTitle = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Creating") : TranslationService.GetString("Appointment.Creating");
                    this.IdButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? "HearingForm_Button_Create" : "AppointmentForm_Button_Create";

                    // create appointment datas from remote
                    await CreateAppointmentAsync();
                }

                // Reads the default duration from the data just fetched; the date callbacks and
                // the creation defaults both depend on it.
                await LoadAppointmentOptionsAsync();

                // Picking a type copies its description into Subject unless the user typed their
                // own subject, adopts the type's color by matching hex code, and sets the type's
                // location before refreshing case locations.
                SelectedType = new ValidatableProperty<AppointmentFormDto, CalendarActivityTypeSelectorDto>(
                        this.managedAppointmentIT,
                        () => managedAppointmentIT.SelectedType, () =>
                        {
                            if (!string.IsNullOrWhiteSpace(selectedType?.Value?.Description) && !IsManuallySetSubject)
                            {
                                this.Subject.Value = this.SelectedType?.Value?.Description;
                                this.Subject.ClearErrors();
                            }

                            if (selectedType?.Value?.Color != null)
                            {
                                // The lookup is by hex string within Colors, so the type's color
                                // has to be one of the colors from the initialization data.
                                var color = this.Colors.First(it => it.Hex == selectedType?.Value?.Color?.Hex);
                                if (color != null)
                                {
                                    this.SelectedColor = color;
                                }
                            }

                            if (!string.IsNullOrWhiteSpace(selectedType?.Value?.Location) || !string.IsNullOrWhiteSpace(selectedType?.Value?.LocationRule))
                            {
                                this.SelectedLocationValue = selectedType?.Value?.Location;
                                // Not awaited, so the callback finishes before case locations have
                                // been loaded.
                                this.GetCaseLocationsAsync();
                            }
                        });

                // A subject counts as manual only when it is non-blank and differs from the
                // current type's description; clearing it, or typing exactly that description,
                // lets the next type change overwrite it.
                this.Subject = new ValidatableProperty<AppointmentFormDto, string>(
                        this.managedAppointmentIT,
                        () => managedAppointmentIT.Subject, () =>
                        {
                            this.IsManuallySetSubject = !string.IsNullOrWhiteSpace(this.Subject?.Value) && this.Subject?.Value != this.SelectedType?.Value?.Description;
                        });

                // Start time and start date are separate wrappers that both hold full DateTime
                // values; the callbacks merge the date of one with the clock time of the other,
                // dropping milliseconds, and a null part falls back to the DateTime default.
                this.StartTimeOnly = new ValidatableProperty<Legal.Mobile.Models.Calendar.AppointmentFormDto, DateTime?>(
                    this.ManagedAppointment,
                    () => this.ManagedAppointment.StartTimeOnly, () =>
                    {
                        if (this.StartDateOnly?.Value != null)
                        {
                            var mergedDateTime = new DateTime(
                                year: this.StartDateOnly.Value.GetValueOrDefault().Year,
                                month: this.StartDateOnly.Value.GetValueOrDefault().Month,
                                day: this.StartDateOnly.Value.GetValueOrDefault().Day,
                                hour: this.StartTimeOnly.Value.GetValueOrDefault().Hour,
                                minute: this.StartTimeOnly.Value.GetValueOrDefault().Minute,
                                second: this.StartTimeOnly.Value.GetValueOrDefault().Second);

                            // The merged start is passed to the base class's date validation rule;
                            // with no start date the raw time value is passed instead.
                            UpdateDateTimeValidationRuleWithStart(mergedDateTime);
                        }
                        else
                        {
                            UpdateDateTimeValidationRuleWithStart(this.StartTimeOnly.Value);
                        }

                        // While SetDataAppointment writes all four fields it clears
                        // isCheckDateEnable, so only the validation rule is refreshed here and the
                        // fields do not rewrite each other mid-load.
                        if (!isCheckDateEnable)
                            return;

                        if (!this.StartTimeOnly.Value.HasValue)
                            return;

                        // For timed appointments the new clock time is also written into the start
                        // date wrapper so both carry the same instant; all-day appointments leave
                        // the date untouched.
                        if (!this.AllDay)
                        {
                            this.StartDateOnly.Value = new DateTime(
                                year: this.StartDateOnly.Value.GetValueOrDefault().Year,
                                month: this.StartDateOnly.Value.GetValueOrDefault().Month,
                                day: this.StartDateOnly.Value.GetValueOrDefault().Day,
                                hour: this.StartTimeOnly.Value.GetValueOrDefault().Hour,
                                minute: this.StartTimeOnly.Value.GetValueOrDefault().Minute,
                                second: this.StartTimeOnly.Value.GetValueOrDefault().Second);
                        }
                        this.StartTimeOnly.Validate();
                    });

                this.StartDateOnly = new ValidatableProperty<Legal.Mobile.Models.Calendar.AppointmentFormDto, DateTime?>(
                        this.ManagedAppointment,
                        () => ManagedAppointment.StartDateOnly, async () =>
                        {
                            // The chosen start date becomes the lower bound for the end date
                            // picker, with DateTime.MinValue when the start is cleared.
                            this.MinDateEndDateOnly = this.StartDateOnly.Value.HasValue ? this.StartDateOnly.Value.GetValueOrDefault() : DateTime.MinValue;

                            if (this.StartDateOnly?.Value != null)
                            {
                                var mergedDateTime = new DateTime(
                                year: this.StartDateOnly.Value.GetValueOrDefault().Year,
                                month: this.StartDateOnly.Value.GetValueOrDefault().Month,
                                day: this.StartDateOnly.Value.GetValueOrDefault().Day,
                                hour: this.StartTimeOnly.Value.GetValueOrDefault().Hour,
                                minute: this.StartTimeOnly.Value.GetValueOrDefault().Minute,
                                second: this.StartTimeOnly.Value.GetValueOrDefault().Second);

                                UpdateDateTimeValidationRuleWithStart(mergedDateTime);
                            }
                            else
                            {
                                UpdateDateTimeValidationRuleWithStart(this.StartDateOnly.Value);
                            }

                            if (!isCheckDateEnable)
                                return;

                            if (!this.StartDateOnly.Value.HasValue)
                                return;

                            // The time wrapper takes the new date while keeping its own hour,
                            // minute and second; for all-day appointments this happens only if a
                            // time was already set.
                            if (!this.AllDay || this.StartTimeOnly.Value.HasValue)
                            {
                                this.StartTimeOnly.Value = new DateTime(
                                year: this.StartDateOnly.Value.GetValueOrDefault().Year,
                                month: this.StartDateOnly.Value.GetValueOrDefault().Month,
                                day: this.StartDateOnly.Value.GetValueOrDefault().Day,
                                hour: this.StartTimeOnly.Value.GetValueOrDefault().Hour,
                                minute: this.StartTimeOnly.Value.GetValueOrDefault().Minute,
                                second: this.StartTimeOnly.Value.GetValueOrDefault().Second);
                            }

                            // Timed appointments keep their length: the end moves to start plus
                            // appointmentDefaultDurationMinutes, so a start at 14:00 with a
                            // 90-minute duration gives an end of 15:30. isChangeDeltaEnable is off
                            // during the two end writes so the EndTimeOnly callback does not
                            // record a duration from a half-updated pair.
                            if (!this.AllDay)
                            {
                                isChangeDeltaEnable = false;

                                var newEnd = new DateTime(
                                year: this.StartDateOnly.Value.GetValueOrDefault().Year,
                                month: this.StartDateOnly.Value.GetValueOrDefault().Month,
                                day: this.StartDateOnly.Value.GetValueOrDefault().Day,
                                hour: this.StartTimeOnly.Value.GetValueOrDefault().Hour,
                                minute: this.StartTimeOnly.Value.GetValueOrDefault().Minute,
                                second: this.StartTimeOnly.Value.GetValueOrDefault().Second).AddMinutes(appointmentDefaultDurationMinutes);
                                this.EndDateOnly.Value = newEnd;
                                this.EndTimeOnly.Value = newEnd;

                                // The flag stays off for another 50 ms to cover change handling
                                // that runs after these writes; since this callback is async, the
                                // validation below also runs after the delay.
                                await Task.Delay(50);
                                isChangeDeltaEnable = true;
                            }
                            else
                            {
                                // For all-day appointments the end is not moved, only revalidated
                                // against the new start.
                                EndDateOnly.Validate();
                            }

                            this.StartDateOnly.Validate();

                        });

                this.EndTimeOnly = new ValidatableProperty<Legal.Mobile.Models.Calendar.AppointmentFormDto, DateTime?>(
                        this.ManagedAppointment,
                        () => ManagedAppointment.EndTimeOnly, () =>
                        {
                            // Remembers the length of a timed appointment when the user moves the
                            // end: a start of 09:00 and an end of 10:30 give a delta of 90, stored
                            // as the new duration. Zero or negative deltas, and writes made while
                            // isChangeDeltaEnable is off, leave the stored duration unchanged.
                            if (!this.AllDay && this.EndDateOnly.Value.HasValue && this.StartTimeOnly.Value.HasValue && this.StartDateOnly.Value.HasValue)
                            {
                                var delta = (this.EndTimeOnly.Value.GetValueOrDefault() - this.StartTimeOnly.Value.GetValueOrDefault()).TotalMinutes;
                                if (isChangeDeltaEnable && delta > 0)
                                {
                                    this.appointmentDefaultDurationMinutes = Convert.ToDouble(delta);
                                    Console.WriteLine($"appointmentDefaultDurationMinutes: {appointmentDefaultDurationMinutes}");
                                }
                            }

                            // The end date takes the hour, minute and second of the new end time
                            // so both end wrappers carry the same instant; the comparison skips
                            // the write when they already match.
                            if (isCheckDateEnable)
                            {
                                if (this.EndTimeOnly.Value.HasValue)
                                {
                                    var endDateTimeUpdated = new DateTime(
                                        year: EndDateOnly.Value.GetValueOrDefault().Year,
                                        month: EndDateOnly.Value.GetValueOrDefault().Month,
                                        day: EndDateOnly.Value.GetValueOrDefault().Day,
                                        hour: EndTimeOnly.Value.GetValueOrDefault().Hour,
                                        minute: EndTimeOnly.Value.GetValueOrDefault().Minute,
                                        second: EndTimeOnly.Value.GetValueOrDefault().Second);

                                    if (this.EndTimeOnly?.Value != this.EndDateOnly?.Value)
                                    {
                                        EndDateOnly.Value = endDateTimeUpdated;
                                    }
                                }
                            }

                            this.EndTimeOnly.Validate();
                        });

                this.EndDateOnly = new ValidatableProperty<Legal.Mobile.Models.Calendar.AppointmentFormDto, DateTime?>(
                        this.ManagedAppointment,
                        () => ManagedAppointment.EndDateOnly, async () =>
                        {
                            // The end date is kept in MaxDateEndDateOnly, with DateTime.MaxValue
                            // when the end is cleared.
                            this.MaxDateEndDateOnly = this.EndDateOnly.Value.HasValue ? this.EndDateOnly.Value.GetValueOrDefault() : DateTime.MaxValue;

                            if (!isCheckDateEnable)
                                return;

                            if (!this.EndDateOnly.Value.HasValue)
                                return;

                            // The end time takes the new date while keeping its clock time;
                            // isChangeDeltaEnable is off so that moving the end to another day is
                            // not recorded as a new duration by the EndTimeOnly callback.
                            if (!this.AllDay || this.EndTimeOnly.Value.HasValue)
                            {
                                isChangeDeltaEnable = false;

                                this.EndTimeOnly.Value = new DateTime(
                                    year: this.EndDateOnly.Value.GetValueOrDefault().Year,
                                    month: this.EndDateOnly.Value.GetValueOrDefault().Month,
                                    day: this.EndDateOnly.Value.GetValueOrDefault().Day,
                                    hour: this.EndTimeOnly.Value.GetValueOrDefault().Hour,
                                    minute: this.EndTimeOnly.Value.GetValueOrDefault().Minute,
                                    second: this.EndTimeOnly.Value.GetValueOrDefault().Second);

                                await Task.Delay(50);
                                isChangeDeltaEnable = true;
                            }
                            this.EndDateOnly.Validate();
                        });

                // Built without a change callback, so setting the origin date only stores it on
                // managedAppointmentIT.
                OriginDate = new ValidatableProperty<AppointmentFormDto, DateTime?>(managedAppointmentIT,
                    () => managedAppointmentIT.OriginDate);

                // A zero id means creation, so defaults are filled in instead of the loaded
                // appointment's values.
                SetDataAppointment(appointmentId == 0);
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it: OnLoadItemsAsync may return while the
        /// default owner is still loading, and any exception is shown here rather than reaching the
        /// caller. Types, colors and statuses are replaced from initializeAppointmentIT on every
        /// call.
        /// </summary>
        protected override async void SetDataAppointment(bool isCreation = false)
        {
            try
            {
                Types = initializeAppointmentIT?.AvailableActiviyTypes?.ToList();
                Colors = initializeAppointmentIT?.AvailableColors?.ToList();

                // Cleans status list
                Statuses.Clear();
                // Adds status list
                initializeAppointmentIT?.Statuses?.ToList().ForEach(it => this.Statuses.Add(it));

                // pre-set data
                if (isCreation)
                {
                    // The default owner comes from the service first; if none is set afterwards,
                    // the signed-in user is used.
                    await GetAppointmentDefaultOwnerAsync();
                    if (this.OwnerComboBoxSelection.OfficeMember == null)
                    {
                        this.OwnerComboBoxSelection.OfficeMember = new Legal.Mobile.Models.Identity(this.IdentityService.User, false);
                    }

                    // With the date callbacks muted, the end comes from the now-based helper and
                    // the start is derived as end minus the default duration: with 60 minutes and
                    // a helper result of 11:00, the start is 10:00. Each time wrapper mirrors its
                    // date wrapper.
                    this.isCheckDateEnable = false;
                    this.EndDateOnly.Value = Utilities.GetDateTimeNowWithMinInterval(appointmentDefaultDurationMinutes, 5);
                    this.EndTimeOnly.Value = EndDateOnly.Value;
                    this.StartDateOnly.Value = EndDateOnly.Value.GetValueOrDefault().AddMinutes(-appointmentDefaultDurationMinutes);
                    this.StartTimeOnly.Value = this.StartDateOnly.Value;
                    this.isCheckDateEnable = true;
                    this.OriginDate.Value = DateTime.Now.ToLocalTime();
                    // A new appointment starts with the first reminder option and, below, the
                    // first available color.
                    this.SelectedReminderSpanOption = this.ReminderSpanOptions.First();

                    // set default status to schedule
                    if (this.Statuses.Any())
                    {
                        // Prefers the status with ScheduledStatusId and falls back to the first
                        // one offered; an empty list leaves SelectedStatus unset.
                        var scheduledStatus = this.Statuses.FirstOrDefault(it => it.Id == ScheduledStatusId);
                        this.SelectedStatus = scheduledStatus == null ? this.Statuses.First() : scheduledStatus;
                    }

                    this.SelectedColor = this.Colors.First();
                }
                else
                {
                    // Editing copies the fetched appointment into the form, reading case, owner,
                    // type and texts straight from initializeAppointmentIT, so
                    // LoadAppointmentAsync must have filled it.
                    this.CaseComboBoxSelection.Selected = (Models.Case)initializeAppointmentIT.AppointmentCase;
                    this.OwnerComboBoxSelection.OfficeMember = initializeAppointmentIT.AppointmentOwner;
                    // An unknown type id falls back to the first available type. If the type
                    // callback runs on this write, the subject and color it sets are overwritten
                    // by the loaded values further down.
                    this.SelectedType.Value = this.Types.FirstOrDefault(it => it.Id == this.initializeAppointmentIT.Appointment.Type) ?? this.Types.First();
                    this.Subject.Value = initializeAppointmentIT.Appointment.Subject;
                    this.Description = initializeAppointmentIT.Appointment.Description;
                    this.CourtOrder = initializeAppointmentIT.Appointment.CourtOrder;
                    // Dates are written with isCheckDateEnable off, so the stored start and end
                    // are taken as they are and not realigned by the callbacks; AllDay is restored
                    // only afterwards.
                    this.isCheckDateEnable = false;
                    this.EndDateOnly.Value = initializeAppointmentIT.Appointment.EndDate;
                    this.EndTimeOnly.Value = initializeAppointmentIT.Appointment.EndDate;
                    this.StartDateOnly.Value = initializeAppointmentIT.Appointment.StartDate;
                    this.StartTimeOnly.Value = initializeAppointmentIT.Appointment.StartDate;
                    this.isCheckDateEnable = true;

                    this.OriginDate.Value = initializeAppointmentIT.Appointment.OriginDate;
                    this.AllDay = initializeAppointmentIT.Appointment.AllDay.GetValueOrDefault();
                    // The reminder is matched by its integer value, and an unmatched value falls
                    // back to the first option.
                    this.SelectedReminderSpanOption = this.ReminderSpanOptions.FirstOrDefault(it => (int)it.Value == initializeAppointmentIT.Appointment.Reminder) ?? this.ReminderSpanOptions.First();

                    // Status prefers the appointment's own status, then the scheduled status, then
                    // the first listed; an empty list leaves SelectedStatus as it was.
                    if (this.Statuses.Any())
                    {
                        var appointmentStatus = this.Statuses.FirstOrDefault(it => it.Id == initializeAppointmentIT.Appointment.AppointmentStatusID);
                        if (appointmentStatus != null)
                        {
                            this.SelectedStatus = appointmentStatus;
                        }
                        else
                        {
                            var scheduledStatus = this.Statuses.FirstOrDefault(it => it.Id == ScheduledStatusId);
                            this.SelectedStatus = scheduledStatus == null ? this.Statuses.First() : scheduledStatus;
                        }
                    }

                    this.PartecipantComboBoxSelection = GeneralParticipant.GeneralObservableParticipants(initializeAppointmentIT.Appointment.Participants);
                    this.SelectedLocationValue = this.initializeAppointmentIT.Appointment.Location;

                    // The color is looked up by id, with the first available color when the id is
                    // not in the list.
                    var color = Colors.FirstOrDefault(it => it.Id == ((CalendarBaseActivityDto)initializeAppointmentIT.Appointment).IdColor);
                    this.SelectedColor = color ?? Colors.First();
                    this.IsPrivateEvent = this.initializeAppointmentIT.Appointment.IsPrivateEvent;
                }
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Returns true only when the service accepted the save. The spinner is hidden in the
        /// finally block on every path, including early returns and caught exceptions.
        /// </summary>
        protected override async Task<bool> SaveAppointmentAsync()
        {
            try
            {
                this.IsSpinnerVisible = true;

                // Update Appointment datas
                managedAppointmentIT.StartDate = new DateTime(
                        year: StartDateOnly.Value.GetValueOrDefault().Year,
                        month: StartDateOnly.Value.GetValueOrDefault().Month,
                        day: StartDateOnly.Value.GetValueOrDefault().Day,
                        hour: StartTimeOnly.Value.GetValueOrDefault().Hour,
                        minute: StartTimeOnly.Value.GetValueOrDefault().Minute,
                        second: StartTimeOnly.Value.GetValueOrDefault().Second);

                // End is merged like start: date parts from EndDateOnly, clock time from
                // EndTimeOnly, milliseconds dropped, and a null part falls back to the DateTime
                // default.
                managedAppointmentIT.EndDate = new DateTime(
                    year: EndDateOnly.Value.GetValueOrDefault().Year,
                    month: EndDateOnly.Value.GetValueOrDefault().Month,
                    day: EndDateOnly.Value.GetValueOrDefault().Day,
                    hour: EndTimeOnly.Value.GetValueOrDefault().Hour,
                    minute: EndTimeOnly.Value.GetValueOrDefault().Minute,
                    second: EndTimeOnly.Value.GetValueOrDefault().Second);

                // Form state is copied field by field onto managedAppointmentIT; values held in
                // the wrappers or the base DTO reach the request only through these assignments.
                this.managedAppointmentIT.EventCategoryType = (int)CalendarCategory.Value;
                this.managedAppointmentIT.Owner = (int)OwnerComboBoxSelection?.OfficeMember?.Id;
                this.managedAppointmentIT.Type = this.SelectedType.Value.Id;

                this.managedAppointmentIT.CaseId = (int?)this.CaseComboBoxSelection?.Selected?.Id;
                this.ManagedAppointmentIT.Description = this.Description;
                this.managedAppointmentIT.AllDay = this.AllDay;
                // Participants are rebuilt from the combo box selection into a new list on each
                // save.
                this.managedAppointmentIT.Participants = CalendarParticipantSelectorDto.ConvertCalendarParticipantsSelectorDto(PartecipantComboBoxSelection).ToList();
                this.managedAppointmentIT.Reminder = (int)this.SelectedReminderSpanOption?.Value;
                this.managedAppointmentIT.Location = this.SelectedLocationValue;
                this.managedAppointmentIT.IdColor = (int?)this.SelectedColor?.Id;
                this.managedAppointmentIT.IsPrivateEvent = this.IsPrivateEvent;
                this.managedAppointmentIT.AppointmentStatusID = this.SelectedStatus?.Id;
                this.managedAppointmentIT.CourtOrder = this.CourtOrder;
                // The five date fields are converted in place before sending; if conversion fails,
                // the error has already been shown and nothing is sent.
                if (!await ConvertITAppointmentToKleosTimeZoneAsync())
                {
                    return false;
                }

                // SaveAppointment
                if (appointmentId > 0)
                {
                    try
                    {
                        var result = await appointmentService.UpdateAppointmentAsync(managedAppointmentIT);
                        // Listeners of SaveAppointmentHearingMessage are notified before returning
                        // true.
                        if (result.Success)
                        {
                            Messenger.Send(new SaveAppointmentHearingMessage());
                            return true;
                        }

                        // The service's message is preferred, and a blank one is replaced by a
                        // translated generic error. The dates are then converted back so a second
                        // save starts from local times.
                        await this.ShowErrorAsync(!string.IsNullOrWhiteSpace(result.Error?.Message) ? result.Error?.Message : this.TranslationService.GetString("Appointment.GenericSaveError"), this.TranslationService.GetString("Generic.Warning"));
                        if (!await ConvertITAppointmentToLocalTimeZoneAsync())
                        {
                            return false;
                        }
                    }
                    catch (ApiException ex)
                    {
                        // Only an error whose message is exactly "Forbidden" opens the
                        // not-authorized view; any other API error is shown. Either way the fields
                        // go back to local time, so a retry does not convert them a second time.
                        if (ex.Error?.Message == "Forbidden")
                        {
                            this.IsOpenedNotAuthorized = true;
                        }
                        else
                        {
                            await this.ShowErrorAsync(ex);
                        }

                        await ConvertITAppointmentToLocalTimeZoneAsync();
                        return false;
                    }

                    // Reached after a failed update whose dates were converted back.
                    return false;
                }

                // A zero id means creation; on success listeners are notified and the DTO's dates
                // are converted back to local time.
                var response = await appointmentService.CreateAppointmentAsync(managedAppointmentIT);
                if (response.Success)
                {
                    Messenger.Send(new SaveAppointmentHearingMessage());
                    await ConvertITAppointmentToLocalTimeZoneAsync();
                    return true;
                }

                // Same message choice as in the update path.
                await this.ShowErrorAsync(!string.IsNullOrWhiteSpace(response.Error?.Message) ? response.Error?.Message : this.TranslationService.GetString("Appointment.GenericSaveError"), this.TranslationService.GetString("Generic.Warning"));
                return false;
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
                return false;
            }
            finally
            {
                this.IsSpinnerVisible = false;
            }
        }

        /// <summary>
        /// Converts StartDate, EndDate, ReminderDateTime, EcourtDate and OriginDate in place with
        /// the Utilities helper. Returns true on success; on any exception it shows the error and
        /// returns false.
        /// </summary>
        private async Task<bool> ConvertITAppointmentToKleosTimeZoneAsync()
        {
            try
            {
                this.managedAppointmentIT.StartDate = Utilities.ConverteDateTimeToKleosTimeZone(managedAppointmentIT.StartDate);
                this.managedAppointmentIT.EndDate = Utilities.ConverteDateTimeToKleosTimeZone(managedAppointmentIT.EndDate);
                this.managedAppointmentIT.ReminderDateTime = Utilities.ConverteDateTimeToKleosTimeZone(managedAppointmentIT.ReminderDateTime);
                this.managedAppointmentIT.EcourtDate = Utilities.ConverteDateTimeToKleosTimeZone(managedAppointmentIT.EcourtDate);
                this.managedAppointmentIT.OriginDate = Utilities.ConverteDateTimeToKleosTimeZone(managedAppointmentIT.OriginDate);

                return true;
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }

            return false;
        }

        /// <summary>
        /// Inverse of ConvertITAppointmentToKleosTimeZoneAsync over the same five fields, used by
        /// SaveAppointmentAsync after a request so the DTO holds local times again.
        /// </summary>
        private async Task<bool> ConvertITAppointmentToLocalTimeZoneAsync()
        {
            try
            {
                this.managedAppointmentIT.StartDate = Utilities.ConverteDateTimeToLocalTimeZone(managedAppointmentIT.StartDate);
                this.managedAppointmentIT.EndDate = Utilities.ConverteDateTimeToLocalTimeZone(managedAppointmentIT.EndDate);
                this.managedAppointmentIT.ReminderDateTime = Utilities.ConverteDateTimeToLocalTimeZone(managedAppointmentIT.ReminderDateTime);
                this.managedAppointmentIT.EcourtDate = Utilities.ConverteDateTimeToLocalTimeZone(managedAppointmentIT.EcourtDate);
                this.managedAppointmentIT.OriginDate = Utilities.ConverteDateTimeToLocalTimeZone(managedAppointmentIT.OriginDate);

                return true;
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }

            return false;
        }

        /// <summary>
        /// Creation of an Appointment with default parameters
        /// </summary>
        protected override async Task CreateAppointmentAsync()
        {
            // Fetches defaults for the current category without an appointment id;
            // ManagedAppointmentIT keeps its existing instance. The result is cast to the IT DTO,
            // so a different type from the service throws and OnLoadItemsAsync shows the error.
            this.initializeAppointmentIT = (InitializeAppointmentDto)await appointmentService.GetInitializeAppointmentAsync((int)CalendarCategory);
        }

        /// <summary>
        /// Load Appointment from Remote
        /// </summary>
        protected override async Task LoadAppointmentAsync(long? appointmentId = null)
        {
            // Same call with the id. The loaded appointment is wrapped in a new AppointmentFormDto
            // that replaces ManagedAppointmentIT, which is why the wrappers are built only after
            // this call.
            this.initializeAppointmentIT = (InitializeAppointmentDto)await appointmentService.GetInitializeAppointmentAsync((int)CalendarCategory, appointmentId);

            this.ManagedAppointmentIT = new AppointmentFormDto(this.initializeAppointmentIT.Appointment);
        }

        /// <summary>
        /// Only the default duration is read here; a missing initialization result, settings object
        /// or value leaves 60 minutes, which the date callbacks and the creation defaults then use.
        /// </summary>
        protected override async Task LoadAppointmentOptionsAsync()
        {
            try
            {
                this.appointmentDefaultDurationMinutes = this.initializeAppointmentIT?.Settings?.AppointmentDefaultDurationMinutes ?? 60;
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
        }
        #endregion
    }
}
