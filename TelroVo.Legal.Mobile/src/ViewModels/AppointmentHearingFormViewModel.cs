/*
 * Runs the form that creates or edits a calendar appointment or hearing, with the calendar
 * category and the id in the navigation parameter choosing which and in what mode. On entry,
 * OnLoadItemsAsync fetches initialization data from the appointment service, then wraps
 * ManagedAppointment fields in validatable properties whose callbacks keep the separate date and
 * time pickers in step. SetDataAppointment then seeds the fields, either with defaults or from the
 * stored appointment. Messenger handlers registered in the constructor receive owner, case and
 * participant choices from selector pages. On save, SaveAppointmentAsync merges each date with its
 * time, converts the times with the Utilities helper, and calls create or update on the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Participant;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Extensions;
using Microsoft.Toolkit.Mvvm.Messaging;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Serves both appointments and hearings; CalendarCategory picks the titles, button ids and the
    /// category sent to the service.
    /// </summary>
    public class AppointmentHearingFormViewModel : WKFormViewModelLegalBase
    {
        #region Costruttori

        /// <summary>
        /// Supplies initialization data, the default owner for a case, case locations and the
        /// create and update calls.
        /// </summary>
        protected readonly AppointmentService appointmentService;

        public AppointmentHearingFormViewModel(AppointmentService appointmentService) : base()
        {
            try
            {
                this.appointmentService = appointmentService;

                // The first option becomes the initial reminder; SetDataAppointment assigns the
                // reminder again once the data is loaded.
                ReminderSpanOptions = TelroVo.Legal.Mobile.Extensions.FilterExtensions.GetFilters<ReminderSpanOption>();
                SelectedReminderSpanOption = ReminderSpanOptions.First();

                // Each handler compares IdSelector with a fixed key, so selector messages sent for
                // other forms are ignored.
                Messenger.Register<OfficeMemberSelectorMessage>(this, (_, message) =>
                {
                    if (message?.Value?.IdSelector == "AppointmentHearingForm_OfficeMember")
                    {
                        // Both the member and the group are cleared before the new member is
                        // assigned, so a group chosen earlier does not stay next to the new
                        // member.
                        OwnerComboBoxSelection.OfficeMember = null;
                        OwnerComboBoxSelection.OfficeMemberGroup = null;
                        // Marks the owner as chosen by the user, which makes
                        // GetAppointmentDefaultOwnerAsync return without replacing it when the
                        // case changes later.
                        IsManuallySetOwner = true;
                        OwnerComboBoxSelection.OfficeMember = message.Value.SelectedItem;
                        // Clears any mandatory-field message that OnValidateSave set while no
                        // owner was chosen.
                        ErrorOwnerMessage = string.Empty;
                    }
                });

                // Async handler: the default owner is looked up first and the case locations
                // second, and both read the case assigned just before.
                Messenger.Register<CaseSelectorMessage>(this, async (_, message) =>
                {
                    if (message?.Value?.IdSelector == "AppointmentHearingForm_Case")
                    {
                        CaseComboBoxSelection.Selected = message.Value.SelectedItem;
                        // Linking a case always turns the private-event flag off.
                        IsPrivateEvent = false;
                        await GetAppointmentDefaultOwnerAsync();
                        await GetCaseLocationsAsync();
                    }
                });

                Messenger.Register<PartecipantSelectorMessage>(this, (_, message) =>
                {
                    if (message?.Value?.IdSelector == "AppointmentHearingForm_Partecipants")
                    {
                        // The current collection is emptied before the property is pointed at the
                        // message's collection, so anything still holding the old instance sees it
                        // empty.
                        PartecipantComboBoxSelection.Clear();
                        PartecipantComboBoxSelection = message.Value.GeneralParticipants;
                    }
                });
            }
            catch (Exception ex)
            {
                ShowErrorAsync(ex);
            }
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Set by the StartDateOnly callback to the chosen start date, or to DateTime.MinValue when
        /// there is no start.
        /// </summary>
        public DateTime MinDateEndDateOnly
        {
            get => minDateEndDateOnly;
            set => SetProperty(ref minDateEndDateOnly, value);
        }
        /// <summary>
        /// Set by the EndDateOnly callback to the chosen end date, or to DateTime.MaxValue when
        /// there is no end.
        /// </summary>
        public DateTime MaxDateEndDateOnly
        {
            get => maxDateEndDateOnly;
            set => SetProperty(ref maxDateEndDateOnly, value);
        }
        public WKCalendarCategory? CalendarCategory
        {
            get => calendarCategory;
            set => SetProperty(ref calendarCategory, value);
        }
        public OfficeMemberComboBoxSelection OwnerComboBoxSelection
        {
            get => ownerComboBoxSelection;
            set => SetProperty(ref ownerComboBoxSelection, value);
        }
        public bool IsOwenerSelectorPageOpen
        {
            get => isOwenerSelectorPageOpen;
            set => SetProperty(ref isOwenerSelectorPageOpen, value);
        }
        public string ErrorOwnerMessage
        {
            get => errorOwnerMessage;
            set => SetProperty(ref errorOwnerMessage, value);
        }


        public GenericComboBoxSelection<Case> CaseComboBoxSelection
        {
            get => caseComboBoxSelection;
            set => SetProperty(ref caseComboBoxSelection, value);
        }

        public bool IsCaseSelectorPageOpen
        {
            get => isCaseSelectorPageOpen;
            set => SetProperty(ref isCaseSelectorPageOpen, value);
        }
        public ObservableCollection<GeneralParticipant> PartecipantComboBoxSelection
        {
            get => partecipantComboBoxSelection;
            set => SetProperty(ref partecipantComboBoxSelection, value);
        }
        public bool IsPartecipantSelectorPageOpen
        {
            get => isPartecipantSelectorPageOpen;
            set => SetProperty(ref isPartecipantSelectorPageOpen, value);
        }

        public Validatable<CalendarActivityTypeSelectorDto> SelectedType
        {
            get => selectedType;
            set => SetProperty(ref selectedType, value);
        }
        public string SelectedLocation
        {
            get => selectedLocation;
            set => SetProperty(ref selectedLocation, value);
        }
        public string SelectedLocationValue
        {
            get => selectedLocationValue;
            set => SetProperty(ref selectedLocationValue, value);
        }
        public CalendarColorDto SelectedColor
        {
            get => selectedColor;
            set => SetProperty(ref selectedColor, value);
        }
        /// <summary>
        /// Plain auto-property with no change notification; it is filled once in the constructor.
        /// </summary>
        public IEnumerable<ItemFilter<ReminderSpanOption>> ReminderSpanOptions { get; set; }

        public ItemFilter<ReminderSpanOption> SelectedReminderSpanOption
        {
            get => selectedReminderSpanOption;
            set => SetProperty(ref selectedReminderSpanOption, value);
        }

        public AppointmentFormDto ManagedAppointment
        {
            get => managedAppointment;
            set => SetProperty(ref managedAppointment, value);
        }
        public Validatable<string> Subject
        {
            get => subject;
            set => SetProperty(ref subject, value);
        }
        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }
        public Validatable<DateTime?> StartDateOnly
        {
            get => startDateOnly;
            set => SetProperty(ref startDateOnly, value);
        }
        public Validatable<DateTime?> StartTimeOnly
        {
            get => startTimeOnly;
            set => SetProperty(ref startTimeOnly, value);
        }
        public Validatable<DateTime?> EndDateOnly
        {
            get => endDateOnly;
            set => SetProperty(ref endDateOnly, value);
        }
        public Validatable<DateTime?> EndTimeOnly
        {
            get => endTimeOnly;
            set => SetProperty(ref endTimeOnly, value);
        }
        /// <summary>
        /// Switching AllDay on snaps the range to whole days. Start goes to 00:00:00 and end to
        /// 23:59:59, and each time field is given the same value as its date field.
        /// </summary>
        public bool AllDay
        {
            get => allDay;
            set
            {
                // The body runs only when SetProperty reports a real change, so assigning the
                // current value does nothing.
                if (SetProperty(ref allDay, value))
                {
                    if (AllDay)
                    {
                        // With both dates present, each keeps its own day: a start on day D at
                        // 10:30 and an end on day D+1 at 11:30 become D 00:00:00 and D+1 23:59:59.
                        if (StartDateOnly.Value != null && EndDateOnly.Value != null)
                        {
                            var start = StartDateOnly.Value.GetValueOrDefault();
                            StartDateOnly.Value = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
                            StartTimeOnly.Value = StartDateOnly.Value;
                            var end = EndDateOnly.Value.GetValueOrDefault();
                            EndDateOnly.Value = new DateTime(end.Year, end.Month, end.Day, 23, 59, 59);
                            EndTimeOnly.Value = EndDateOnly.Value;
                        }
                        else if (StartDateOnly.Value != null)
                        {
                            // With only a start, both ends of the range fall on the start's day.
                            var start = StartDateOnly.Value.GetValueOrDefault();
                            StartDateOnly.Value = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
                            StartTimeOnly.Value = StartDateOnly.Value;
                            EndDateOnly.Value = new DateTime(start.Year, start.Month, start.Day, 23, 59, 59);
                            EndTimeOnly.Value = EndDateOnly.Value;
                        }
                        else if (EndDateOnly.Value != null)
                        {
                            // With only an end, both ends of the range fall on the end's day.
                            var end = EndDateOnly.Value.GetValueOrDefault();
                            StartDateOnly.Value = new DateTime(end.Year, end.Month, end.Day, 0, 0, 0);
                            StartTimeOnly.Value = StartDateOnly.Value;
                            EndDateOnly.Value = new DateTime(end.Year, end.Month, end.Day, 23, 59, 59);
                            EndTimeOnly.Value = EndDateOnly.Value;
                        }
                        else
                        {
                            // With no dates at all, the range covers today in local time.
                            var today = DateTime.Now.ToLocalTime();
                            StartDateOnly.Value = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
                            StartTimeOnly.Value = StartDateOnly.Value;
                            EndDateOnly.Value = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
                            EndTimeOnly.Value = EndDateOnly.Value;
                        }
                    }

                    // Runs when AllDay is switched off as well; the 00:00:00 and 23:59:59 values
                    // are kept then, and only validation is refreshed.
                    RefreshDateTimeValidation();
                }
            }
        }
        public IList<CalendarParticipantSelectorDto> Participants
        {
            get => participants;
            set => SetProperty(ref participants, value);
        }
        public bool IsPrivateEvent
        {
            get => isPrivateEvent;
            set => SetProperty(ref isPrivateEvent, value);
        }
        public int? IdColor
        {
            get => idColor;
            set => SetProperty(ref idColor, value);
        }
        public IList<CalendarActivityTypeSelectorDto> Types
        {
            get => types;
            set => SetProperty(ref types, value);
        }
        public IList<string> Locations
        {
            get => locations;
            set => SetProperty(ref locations, value);
        }
        public IList<CalendarColorDto> Colors
        {
            get => colors;
            set => SetProperty(ref colors, value);
        }

        /// <summary>
        /// The defaults leave the end pickers unbounded until a start or end date is chosen.
        /// </summary>
        protected DateTime minDateEndDateOnly = DateTime.MinValue;
        protected DateTime maxDateEndDateOnly = DateTime.MaxValue;
        /// <summary>
        /// Minutes added to a new start to get the end. It begins at 60, is replaced from the
        /// server settings, and is replaced again by any positive span the user sets through the
        /// end time.
        /// </summary>
        protected double appointmentDefaultDurationMinutes = 60;
        /// <summary>
        /// Starts as an empty form; LoadAppointmentAsync replaces it in edit mode before the
        /// validatable properties wrap it.
        /// </summary>
        protected AppointmentFormDto managedAppointment = new AppointmentFormDto();
        private OfficeMemberComboBoxSelection ownerComboBoxSelection = new OfficeMemberComboBoxSelection();
        private GenericComboBoxSelection<Case> caseComboBoxSelection = new GenericComboBoxSelection<Case>();
        private ObservableCollection<GeneralParticipant> partecipantComboBoxSelection = new ObservableCollection<GeneralParticipant>();
        /// <summary>
        /// Kept false while the code itself moves the end fields, so the EndTimeOnly callback does
        /// not record that end as a new user-chosen duration.
        /// </summary>
        protected bool isChangeDeltaEnable = true;

        private WKCalendarCategory? calendarCategory;
        /// <summary>
        /// 0 means creation and a positive id means editing; save, the default-owner lookup and the
        /// location lookup all test it.
        /// </summary>
        protected long? appointmentId;
        /// <summary>
        /// Returned by the service for both modes; holds the stored appointment, its case and
        /// owner, the available types and colors, and the settings.
        /// </summary>
        protected InitializeAppointmentDto initializeAppointment;
        private bool isOwenerSelectorPageOpen;
        private string errorOwnerMessage;
        private bool isCaseSelectorPageOpen;
        private bool isPartecipantSelectorPageOpen;
        protected Validatable<CalendarActivityTypeSelectorDto> selectedType;
        private Validatable<string> subject;
        private string description;
        private Validatable<DateTime?> startDateOnly;
        private Validatable<DateTime?> startTimeOnly;
        private Validatable<DateTime?> endDateOnly;
        private Validatable<DateTime?> endTimeOnly;
        private bool allDay;
        private IList<CalendarParticipantSelectorDto> participants;
        private bool isPrivateEvent;
        private int? idColor;
        private IList<CalendarActivityTypeSelectorDto> types;
        private IList<string> locations;
        private string selectedLocation;
        private string selectedLocationValue;
        private IList<CalendarColorDto> colors;
        private CalendarColorDto selectedColor;
        private ItemFilter<ReminderSpanOption> selectedReminderSpanOption;

        #endregion

        #region View model

        #region Generale

        /// <summary>
        /// Loads at most once per view model. When isLoaded is already set, re-entering the page
        /// keeps the current edits.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            if (isLoaded)
                return;

            await ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(parameter);
            }, true, true);

            base.OnEntered(parameter);
        }

        protected virtual async Task OnLoadItemsAsync(object parameter)
        {
            try
            {
                // Reset so that a parameter without an id always means creation.
                appointmentId = 0;
                if (parameter is AppointmentHearingNavigationParameters navigationParameters)
                {
                    // Without a category in the parameter the form acts as an appointment. The id
                    // defaults to 0, which means creation.
                    CalendarCategory = navigationParameters.CalendarCategory.HasValue ? navigationParameters.CalendarCategory : WKCalendarCategory.Appointment;
                    appointmentId = navigationParameters.AppointmentId ?? 0;

                    if (navigationParameters.Case != null)
                    {
                        CaseComboBoxSelection.Selected = navigationParameters.Case;
                    }
                }

                // A positive id selects edit texts and LoadAppointmentAsync; otherwise the create
                // texts and CreateAppointmentAsync are used. Hearing or appointment variants
                // follow CalendarCategory.
                if (appointmentId > 0)
                {
                    Title = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Edit") : TranslationService.GetString("Appointment.Edit");
                    ButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Save") : TranslationService.GetString("Appointment.Save");
                    ButtonLoadingTitle = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Saving") : TranslationService.GetString("Appointment.Saving");
                    IdButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? "HearingForm_Button_Save" : "AppointmentForm_Button_Save";

                    await LoadAppointmentAsync(appointmentId);
                }
                else
                {
                    Title = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Add") : TranslationService.GetString("Appointment.Add");
                    ButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Create") : TranslationService.GetString("Appointment.Create");
                    ButtonLoadingTitle = CalendarCategory == WKCalendarCategory.Hearing ? TranslationService.GetString("Hearing.Creating") : TranslationService.GetString("Appointment.Creating");
                    IdButtonConfirm = CalendarCategory == WKCalendarCategory.Hearing ? "HearingForm_Button_Create" : "AppointmentForm_Button_Create";

                    await CreateAppointmentAsync();
                }

                // Must follow the load or create step, because it reads the settings from
                // initializeAppointment.
                await LoadAppointmentOptionsAsync();

                #region SelectedType

                // The validatable properties are built only here, after LoadAppointmentAsync may
                // have replaced ManagedAppointment, so they wrap the form actually being edited.
                // Until then they are null.
                SelectedType = new ValidatableProperty<AppointmentFormDto, CalendarActivityTypeSelectorDto>(
                     ManagedAppointment,
                     () => ManagedAppointment.SelectedType,
                     () =>
                     {
                         // The type's description fills the subject only while the user has not
                         // typed a subject of their own.
                         if (!string.IsNullOrWhiteSpace(selectedType?.Value?.Description) && !IsManuallySetSubject)
                         {
                             Subject.Value = SelectedType?.Value?.Description;
                             Subject.ClearErrors();
                         }

                         if (selectedType?.Value?.Color != null)
                         {
                             // A type color is matched to the available colors by Hex; when
                             // nothing matches, the current color stays.
                             var SelectedColor_hexTest = Colors.FirstOrDefault(it => it.Hex == selectedType?.Value?.Color?.Hex);
                             if (SelectedColor_hexTest != null)
                             {
                                 SelectedColor = SelectedColor_hexTest;
                             }

                         }

                         // A type with a location or a location rule puts its location in the
                         // field and asks for case locations; GetCaseLocationsAsync needs a case
                         // and a rule before it calls the service.
                         if (!string.IsNullOrWhiteSpace(selectedType?.Value?.Location) || !string.IsNullOrWhiteSpace(selectedType?.Value?.LocationRule))
                         {
                             SelectedLocationValue = selectedType?.Value?.Location;
                             GetCaseLocationsAsync();
                         }
                     }
                     );

                #endregion

                #region Subject

                Subject = new ValidatableProperty<AppointmentFormDto, string>(
                                ManagedAppointment,
                                () => ManagedAppointment.Subject,
                                () =>
                                {
                                    // Example: with type description "Meeting", a subject of
                                    // "Meeting" or a blank subject counts as not manual, while
                                    // "Meeting with client" counts as manual. Clearing the field
                                    // lets the next type choice fill it again.
                                    IsManuallySetSubject = !string.IsNullOrWhiteSpace(Subject?.Value) && Subject?.Value != SelectedType?.Value?.Description;
                                }
                            );

                #endregion


                #region StartTimeOnly

                StartTimeOnly = new ValidatableProperty<AppointmentFormDto, DateTime?>(
                                ManagedAppointment,
                                () => ManagedAppointment.StartTimeOnly,
                                () =>
                                {
                                    if (StartDateOnly?.Value != null && StartDateOnly?.Value != null)
                                    {
                                        // Takes the day from StartDateOnly and the clock from
                                        // StartTimeOnly. Day D with time 09:15 gives D 09:15:00,
                                        // which becomes the reference for the end-time and
                                        // end-date rules.
                                        DateTime selectedStartTime = new DateTime(
                                            StartDateOnly.Value.GetValueOrDefault().Year,
                                            StartDateOnly.Value.GetValueOrDefault().Month,
                                            StartDateOnly.Value.GetValueOrDefault().Day,
                                            StartTimeOnly.Value.GetValueOrDefault().Hour,
                                            StartTimeOnly.Value.GetValueOrDefault().Minute,
                                            StartTimeOnly.Value.GetValueOrDefault().Second);
                                        UpdateDateTimeValidationRuleWithStart(selectedStartTime);
                                    }
                                    else
                                    {
                                        // Without a start date, the time value is passed to the
                                        // rules as it is.
                                        UpdateDateTimeValidationRuleWithStart(StartTimeOnly.Value);
                                    }

                                    // While SetDataAppointment seeds values, the rules above are
                                    // updated, but the syncing and validation below are skipped.
                                    if (!isCheckDateEnable)
                                        return;

                                    if (StartTimeOnly.Value == null)
                                        return;

                                    // Outside all-day mode, the start date is made to carry the
                                    // chosen clock time, so both start fields hold the same
                                    // instant.
                                    if (!AllDay)
                                        StartDateOnly.Value = new DateTime(StartDateOnly.Value.GetValueOrDefault().Year, StartDateOnly.Value.GetValueOrDefault().Month, StartDateOnly.Value.GetValueOrDefault().Day, StartTimeOnly.Value.GetValueOrDefault().Hour, StartTimeOnly.Value.GetValueOrDefault().Minute, StartTimeOnly.Value.GetValueOrDefault().Second);

                                    StartTimeOnly.Validate();
                                }
                            );

                #endregion

                #region StartDateOnly

                // Handles start-date changes: it bounds the end pickers, updates the end rules,
                // copies the day into the start time and, outside all-day mode, moves the end by
                // the remembered duration.
                StartDateOnly = new ValidatableProperty<AppointmentFormDto, DateTime?>(
                                ManagedAppointment,
                                () => ManagedAppointment.StartDateOnly,
                                async () =>
                                {
                                    MinDateEndDateOnly = StartDateOnly.Value == null ? DateTime.MinValue : StartDateOnly.Value.GetValueOrDefault();

                                    if (StartDateOnly?.Value != null && StartDateOnly?.Value != null)
                                    {
                                        DateTime selectedStartTime = new DateTime(StartDateOnly.Value.GetValueOrDefault().Year,
                                                                                StartDateOnly.Value.GetValueOrDefault().Month,
                                                                                StartDateOnly.Value.GetValueOrDefault().Day,
                                                                                StartTimeOnly.Value.GetValueOrDefault().Hour,
                                                                                StartTimeOnly.Value.GetValueOrDefault().Minute,
                                                                                StartTimeOnly.Value.GetValueOrDefault().Second);
                                        UpdateDateTimeValidationRuleWithStart(selectedStartTime);
                                    }
                                    else
                                    {
                                        UpdateDateTimeValidationRuleWithStart(StartDateOnly.Value);
                                    }

                                    if (!isCheckDateEnable)
                                        return;

                                    if (StartDateOnly.Value == null)
                                        return;

                                    // When StartTimeOnly has no value, GetValueOrDefault yields
                                    // 00:00:00, so outside all-day mode the start time becomes
                                    // midnight of the chosen day.
                                    if (!AllDay || StartTimeOnly.Value != null)
                                        StartTimeOnly.Value = new DateTime(StartDateOnly.Value.GetValueOrDefault().Year, StartDateOnly.Value.GetValueOrDefault().Month, StartDateOnly.Value.GetValueOrDefault().Day, StartTimeOnly.Value.GetValueOrDefault().Hour, StartTimeOnly.Value.GetValueOrDefault().Minute, StartTimeOnly.Value.GetValueOrDefault().Second);

                                    if (!AllDay)
                                    {
                                        //duration
                                        isChangeDeltaEnable = false;
                                        // End equals start plus the remembered duration: a start
                                        // of 09:15 with 60 minutes gives 10:15, and after the user
                                        // stretched a previous range to 90 minutes it gives 10:45.
                                        var newEnd = new DateTime(StartDateOnly.Value.GetValueOrDefault().Year, StartDateOnly.Value.GetValueOrDefault().Month, StartDateOnly.Value.GetValueOrDefault().Day, StartTimeOnly.Value.GetValueOrDefault().Hour, StartTimeOnly.Value.GetValueOrDefault().Minute, StartTimeOnly.Value.GetValueOrDefault().Second).AddMinutes(appointmentDefaultDurationMinutes);
                                        EndDateOnly.Value = newEnd;
                                        EndTimeOnly.Value = newEnd;
                                        // The flag stays off for 50 ms while the two end fields
                                        // change, so their callbacks do not treat this computed
                                        // end as a new duration.
                                        await Task.Delay(50);
                                        isChangeDeltaEnable = true;
                                    }
                                    else
                                        EndDateOnly.Validate();

                                    // In all-day mode the end is left as it is and only
                                    // revalidated.
                                    StartDateOnly.Validate();
                                }
                            );

                #endregion

                #region EndTimeOnly

                // Handles end-time changes: it records the span as the new default duration, then
                // copies the clock onto the end date.
                EndTimeOnly = new ValidatableProperty<AppointmentFormDto, DateTime?>(
                                ManagedAppointment,
                                () => ManagedAppointment.EndTimeOnly,
                                () =>
                                {
                                    if (!AllDay && EndDateOnly.Value != null && StartTimeOnly.Value != null && StartDateOnly.Value != null)
                                    {
                                        // The span uses the full values of both time fields, so it
                                        // includes any difference in day. Start 09:00 and end
                                        // 10:30 give 90 minutes; a zero or negative span is never
                                        // stored.
                                        var appointmentDefaultDurationMinutesApp = (EndTimeOnly.Value.GetValueOrDefault() - StartTimeOnly.Value.GetValueOrDefault()).TotalMinutes;
                                        if (isChangeDeltaEnable && appointmentDefaultDurationMinutesApp > 0)
                                        {
                                            appointmentDefaultDurationMinutes = Convert.ToDouble(appointmentDefaultDurationMinutesApp);
                                            Console.WriteLine($"appointmentDefaultDurationMinutes: {appointmentDefaultDurationMinutes}");
                                        }

                                    }

                                    // Builds the end instant from the end date's day and the end
                                    // time's clock, as the start callback does for the start.
                                    if (isCheckDateEnable && EndTimeOnly.Value != null)
                                    {
                                        //costruisce la data
                                        DateTime EndDateOnlyCopy = new DateTime(
                                                                                    EndDateOnly.Value.GetValueOrDefault().Year,
                                                                                    EndDateOnly.Value.GetValueOrDefault().Month,
                                                                                    EndDateOnly.Value.GetValueOrDefault().Day,
                                                                                    EndTimeOnly.Value.GetValueOrDefault().Hour,
                                                                                    EndTimeOnly.Value.GetValueOrDefault().Minute,
                                                                                    EndTimeOnly.Value.GetValueOrDefault().Second
                                                                                    );
                                        // EndDateOnly is written only when it differs from
                                        // EndTimeOnly, which stops the two end callbacks from
                                        // setting each other again once they agree.
                                        if (EndTimeOnly?.Value != EndDateOnly?.Value)
                                        {
                                            EndDateOnly.Value = EndDateOnlyCopy;
                                        }
                                    }

                                    EndTimeOnly.Validate();
                                }
                            );

                #endregion

                #region EndDateOnly

                // Handles end-date changes: it bounds the start side through MaxDateEndDateOnly
                // and moves the end time onto the new day.
                EndDateOnly = new ValidatableProperty<AppointmentFormDto, DateTime?>(
                                ManagedAppointment,
                                () => ManagedAppointment.EndDateOnly,
                                async () =>
                                {
                                    MaxDateEndDateOnly = EndDateOnly.Value == null ? DateTime.MaxValue : EndDateOnly.Value.GetValueOrDefault();

                                    if (!isCheckDateEnable)
                                        return;

                                    if (EndDateOnly.Value == null)
                                        return;

                                    // Keeps the end time's clock on the new day. The duration flag
                                    // is off for 50 ms so that EndTimeOnly does not record this as
                                    // a duration change.
                                    if (!AllDay || EndTimeOnly.Value != null)
                                    {
                                        isChangeDeltaEnable = false;
                                        EndTimeOnly.Value = new DateTime(EndDateOnly.Value.GetValueOrDefault().Year, EndDateOnly.Value.GetValueOrDefault().Month, EndDateOnly.Value.GetValueOrDefault().Day, EndTimeOnly.Value.GetValueOrDefault().Hour, EndTimeOnly.Value.GetValueOrDefault().Minute, EndTimeOnly.Value.GetValueOrDefault().Second);
                                        await Task.Delay(50);
                                        isChangeDeltaEnable = true;
                                    }

                                    EndDateOnly.Validate();
                                }
                            );

                #endregion

                // appointmentId being 0 selects the creation defaults; otherwise the fields are
                // filled from the stored appointment.
                SetDataAppointment(appointmentId == 0);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Moves the reference instant of both end rules to the given start and applies the rules
        /// again. Before AddValidations creates the rules, both are null and nothing happens.
        /// </summary>
        protected void UpdateDateTimeValidationRuleWithStart(DateTime? date)
        {
            if (higherDateTimeValidationRuleForTime is not null)
            {
                higherDateTimeValidationRuleForTime.ValidationDate = date;

                UpdateValidationRule(EndTimeOnly, higherDateTimeValidationRuleForTime);
            }

            if (max30DayDateTimeValidationRuleForEndDate != null)
            {
                max30DayDateTimeValidationRuleForEndDate.ValidationDate = date;
                UpdateValidationRule(EndDateOnly, max30DayDateTimeValidationRuleForEndDate);
            }
        }

        /// <summary>
        /// Revalidates only fields that hold a value. Time fields are skipped in all-day mode, and
        /// the ?. calls cover the time before the properties are built.
        /// </summary>
        private void RefreshDateTimeValidation()
        {
            if (StartDateOnly?.Value != null)
                StartDateOnly?.Validate();

            if (StartTimeOnly?.Value != null && !AllDay)
                StartTimeOnly?.Validate();


            if (EndDateOnly?.Value != null)
                EndDateOnly?.Validate();

            if (EndTimeOnly?.Value != null && !AllDay)
                EndTimeOnly?.Validate();
        }

        /// <summary>
        /// Off until SetDataAppointment has seeded the dates; while it is off, the date callbacks
        /// skip cross-field syncing and validation.
        /// </summary>
        protected bool isCheckDateEnable = false;


        /// <summary>
        /// Fills the owner from the case's default owner. Any exception is shown to the user and
        /// not rethrown.
        /// </summary>
        protected async Task GetAppointmentDefaultOwnerAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    // Skipped when editing, when the user picked the owner, or when no case is
                    // selected, so a stored or manual owner is never replaced.
                    if (appointmentId > 0 || IsManuallySetOwner || CaseComboBoxSelection?.Selected == null)
                        return;

                    var defaultOwner = await appointmentService.GetAppointmentDefaultOwnerAsync(CaseComboBoxSelection.Selected.Id, IdentityService.User.IdentityId);
                    if (defaultOwner != null)
                    {
                        OwnerComboBoxSelection.OfficeMember = defaultOwner;
                    }
                    else
                    {
                        // When the service returns no default owner, the current user becomes the
                        // owner.
                        OwnerComboBoxSelection.OfficeMember = new Identity(IdentityService.User);
                    }
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }

        protected async Task GetCaseLocationsAsync()
        {
            // Runs on the main thread, since it changes bound properties such as Locations.
            await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    // Needs creation mode, a selected case, and a type with a non-blank
                    // LocationRule.
                    if (appointmentId > 0 || CaseComboBoxSelection == null || CaseComboBoxSelection.Selected == null || SelectedType == null || SelectedType.Value == null || string.IsNullOrWhiteSpace(SelectedType.Value.LocationRule))
                        return;

                    var _locations = await appointmentService.GetCaseLocationsAsync(CaseComboBoxSelection.Selected.Id, SelectedType.Value.LocationRule);
                    if (_locations != null)
                    {
                        Locations = _locations.ToList();
                        // A single returned location is selected automatically, but only when no
                        // location is set yet.
                        if (string.IsNullOrWhiteSpace(SelectedLocationValue) && Locations.Count() == 1)
                            SelectedLocationValue = Locations.First();
                    }
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }

        protected virtual async Task CreateAppointmentAsync()
        {
            
            // A null id asks for creation data; ManagedAppointment keeps the empty instance set in
            // its field.
            initializeAppointment = await appointmentService.GetInitializeAppointmentAsync((int)CalendarCategory, null); 

        }

        protected virtual async Task LoadAppointmentAsync(long? appointmentId = null)
        {
            initializeAppointment = await appointmentService.GetInitializeAppointmentAsync((int)CalendarCategory, appointmentId);

            // Wraps the stored appointment in a new form object, which the validatable properties
            // built afterwards bind to.
            ManagedAppointment = new AppointmentFormDto(initializeAppointment.Appointment);
        }

        protected virtual async Task LoadAppointmentOptionsAsync()
        {
            try
            {
                // Falls back to 60 minutes when the settings or the value are missing.
                appointmentDefaultDurationMinutes = initializeAppointment?.Settings?.AppointmentDefaultDurationMinutes ?? 60;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Return appointment if created
        /// </summary>
        /// <returns></returns>
        protected virtual async Task<bool> SaveAppointmentAsync()
        {
            try
            {
                IsSpinnerVisible = true;

                // Each stored instant is built from the date field's day and the time field's
                // clock, for example day D and 14:30:00.
                ManagedAppointment.StartDate = new DateTime(StartDateOnly.Value.GetValueOrDefault().Year, StartDateOnly.Value.GetValueOrDefault().Month, StartDateOnly.Value.GetValueOrDefault().Day, StartTimeOnly.Value.GetValueOrDefault().Hour, StartTimeOnly.Value.GetValueOrDefault().Minute, StartTimeOnly.Value.GetValueOrDefault().Second);
                ManagedAppointment.EndDate = new DateTime(EndDateOnly.Value.GetValueOrDefault().Year, EndDateOnly.Value.GetValueOrDefault().Month, EndDateOnly.Value.GetValueOrDefault().Day, EndTimeOnly.Value.GetValueOrDefault().Hour, EndTimeOnly.Value.GetValueOrDefault().Minute, EndTimeOnly.Value.GetValueOrDefault().Second);
                ManagedAppointment.EventCategoryType = (int)CalendarCategory;
                ManagedAppointment.Owner = (int)OwnerComboBoxSelection?.OfficeMember?.Id;
                ManagedAppointment.Type = SelectedType.Value.Id;
                ManagedAppointment.CaseId = (int?)CaseComboBoxSelection?.Selected?.Id;
                ManagedAppointment.Description = Description;
                ManagedAppointment.AllDay = AllDay;
                ManagedAppointment.Participants = TelroVo.Legal.Mobile.Models.Calendar.CalendarParticipantSelectorDto.ConvertCalendarParticipantsSelectorDto(PartecipantComboBoxSelection).ToList();
                // The selected reminder's enum value is stored as an int.
                ManagedAppointment.Reminder = (int)SelectedReminderSpanOption?.Value;
                ManagedAppointment.Location = SelectedLocationValue;
                ManagedAppointment.IdColor = (int?)SelectedColor?.Id;
                ManagedAppointment.IsPrivateEvent = IsPrivateEvent;
                //Convert times to Kleos timezone
                var success = await ConvertAppointmentToKleosTimeZoneAsync();
                // If time conversion fails, nothing is sent and the save reports failure.
                if (!success)
                    return false;

                // A positive id updates the stored appointment; otherwise a new one is created.
                if (appointmentId > 0)
                {
                    try
                    {
                        var result = await appointmentService.UpdateAppointmentAsync(ManagedAppointment);

                        if (result.Success)
                        {
                            // Other parts of the app are told that an appointment or hearing was
                            // saved before this method returns true.
                            Messenger.Send(new SaveAppointmentHearingMessage(null));
                            return true;
                        }

                        await ShowErrorAsync(!string.IsNullOrWhiteSpace(result?.Error?.Message) ? result?.Error?.Message : TranslationService.GetString("Appointment.GenericSaveError"), TranslationService.GetString("Generic.Warning"));
                        // After a failed send the times are converted back to local, so a second
                        // save attempt does not convert them twice.
                        await ConvertAppointmentToLocalTimeZoneAsync();
                        return false;
                    }
                    catch (ApiException ex)
                    {

                        // A Forbidden error sets IsOpenedNotAuthorized instead of showing the
                        // error text.
                        if (ex?.Error?.Message == "Forbidden")
                        {
                            IsOpenedNotAuthorized = true;
                        }
                        else
                        {
                            await ShowErrorAsync(ex);
                        }

                        await ConvertAppointmentToLocalTimeZoneAsync();
                        return false;
                    }
                }
                else
                {
                    // Same success and failure handling as the update path, apart from the
                    // specific ApiException branch.
                    var result = await appointmentService.CreateAppointmentAsync(ManagedAppointment);
                    if (result.Success)
                    {
                        Messenger.Send(new SaveAppointmentHearingMessage(null));
                        return true;
                    }

                    await ShowErrorAsync(!string.IsNullOrWhiteSpace(result?.Error?.Message) ? result?.Error?.Message : TranslationService.GetString("Appointment.GenericSaveError"), TranslationService.GetString("Generic.Warning"));
                    await ConvertAppointmentToLocalTimeZoneAsync();
                    return false;
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
                return false;
            }
            finally
            {
                // The spinner is hidden on every exit path, including the early returns and caught
                // exceptions.
                IsSpinnerVisible = false;
            }
        }
        /// <summary>
        /// Converts the start, end, reminder and e-court dates with the Utilities helper before the
        /// form is sent. Returns false after showing the error if any conversion throws.
        /// </summary>
        public async Task<bool> ConvertAppointmentToKleosTimeZoneAsync()
        {
            try
            {
                ManagedAppointment.StartDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedAppointment.StartDate);
                ManagedAppointment.EndDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedAppointment.EndDate);
                ManagedAppointment.ReminderDateTime = Utilities.ConverteDateTimeToKleosTimeZone(ManagedAppointment.ReminderDateTime);
                ManagedAppointment.EcourtDate = Utilities.ConverteDateTimeToKleosTimeZone(ManagedAppointment.EcourtDate);

                return true;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            return false;
        }
        /// <summary>
        /// Reverses ConvertAppointmentToKleosTimeZoneAsync for the same four fields, so the form
        /// shows local times again after a failed save.
        /// </summary>
        public async Task<bool> ConvertAppointmentToLocalTimeZoneAsync()
        {
            try
            {
                ManagedAppointment.StartDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedAppointment.StartDate);
                ManagedAppointment.EndDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedAppointment.EndDate);
                ManagedAppointment.ReminderDateTime = Utilities.ConverteDateTimeToLocalTimeZone(ManagedAppointment.ReminderDateTime);
                ManagedAppointment.EcourtDate = Utilities.ConverteDateTimeToLocalTimeZone(ManagedAppointment.EcourtDate);

                return true;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            return false;
        }

        #endregion   

        #region Validatore form

        protected override bool OnValidateSave(bool isToScroll = true)
        {
            var isValid = true;

            // A missing owner gets the mandatory-field message only when no other owner message is
            // already shown.
            if (OwnerComboBoxSelection.OfficeMember == null && string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                ErrorOwnerMessage = TranslationService.GetString("General.MandatoryField");
            }
            if (!string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                // The key is set to empty first so that the next assignment differs from the
                // previous value, even when it already named the owner field.
                SelectedScrollKey = string.Empty;
                SelectedScrollKey = nameof(OwnerComboBoxSelection);
                isValid = false;
            }

            // isValid is passed as the isToScroll argument, so when the owner error has already
            // set the scroll key, the base validation is not asked to scroll too. Both results
            // must be true.
            var validate = base.OnValidateSave(isValid);
            return isValid && validate;
        }

        /// <summary>
        /// Set by the office-member message handler; once true, the default owner lookup leaves the
        /// owner alone.
        /// </summary>
        protected bool IsManuallySetOwner;


        #endregion

        #region Validatore campi

        protected override async Task OnSaveAsync()
        {
            // The base save step runs only after the service call reports success.
            if (await SaveAppointmentAsync())
                await base.OnSaveAsync();
        }


        #endregion

        #endregion


        #region Validations

        public override void AddValidations()
        {
            SetValidationRules(true);
        }

        /// <summary>
        /// Properties that are still null are skipped, so no rules are added if this runs before
        /// OnLoadItemsAsync has built them.
        /// </summary>
        private void SetValidationRules(bool isInit = false)
        {
            if (isInit)
            {
                if (SelectedType != null)
                {
                    SelectedType.Name = nameof(SelectedType);
                    AddValidationRule(SelectedType, new IsNotNullOrEmptyRule<CalendarActivityTypeSelectorDto>());
                }
                if (Subject != null)
                {
                    Subject.Name = nameof(Subject);
                    AddValidationRule(Subject, new IsNotNullOrEmptyRule<string>());
                }
                if (StartDateOnly != null)
                {
                    StartDateOnly.Name = nameof(StartDateOnly);
                    AddValidationRule(StartDateOnly, new IsNotNullOrEmptyRule<DateTime?>());
                }
                if (StartTimeOnly != null)
                {
                    StartTimeOnly.Name = nameof(StartTimeOnly);
                    AddValidationRule(StartTimeOnly, new IsNotNullOrEmptyRule<DateTime?>());
                }
                if (EndDateOnly != null)
                {
                    EndDateOnly.Name = nameof(EndDateOnly);
                    AddValidationRule(EndDateOnly, new IsNotNullOrEmptyRule<DateTime?>());
                    // Seeded with the start date current at this point;
                    // UpdateDateTimeValidationRuleWithStart keeps its reference in step with later
                    // changes.
                    max30DayDateTimeValidationRuleForEndDate = new DurationValidationRule<DateTime?>(StartDateOnly?.Value, 0, "General.ErrorDurationDateTimeValidation", true);
                    AddValidationRule(EndDateOnly, max30DayDateTimeValidationRuleForEndDate);
                }
                if (EndTimeOnly != null)
                {
                    EndTimeOnly.Name = nameof(EndTimeOnly);
                    AddValidationRule(EndTimeOnly, new IsNotNullOrEmptyRule<DateTime?>());
                    // Seeded with the current start time; start changes update its reference date.
                    higherDateTimeValidationRuleForTime = new HigherDateTimeValidationRule<DateTime?>(StartTimeOnly?.Value, "General.ErrorValidationEndTimeBeforeStartTime", false, true, 0);
                    AddValidationRule(EndTimeOnly, higherDateTimeValidationRuleForTime);
                }
            }
        }

        #region Validations Date and Time        
        /// <summary>
        /// Kept as fields so the start callbacks can change their reference date without adding a
        /// new rule.
        /// </summary>
        private HigherDateTimeValidationRule<DateTime?> higherDateTimeValidationRuleForTime;
        private DurationValidationRule<DateTime?> max30DayDateTimeValidationRuleForEndDate;
        #endregion

        #region Subject
        /// <summary>
        /// Gets or sets a value indicating whether the subject property has been set manually
        /// </summary>
        protected bool IsManuallySetSubject = false;
        #endregion


        /// <summary>
        /// async void, called without await from OnLoadItemsAsync. In creation mode it sets owner,
        /// dates, reminder and color defaults; in edit mode it copies each stored value into the
        /// fields, falling back to the first option when an id has no match.
        /// </summary>
        protected virtual async void SetDataAppointment(bool isCreation = false)
        {
            try
            {
                Types = initializeAppointment?.AvailableActiviyTypes?.ToList();
                Colors = initializeAppointment?.AvailableColors?.ToList();
                if (isCreation)
                {
                    // Tries the case default first. The check below covers the cases where that
                    // lookup returned early, such as no case selected.
                    await GetAppointmentDefaultOwnerAsync();
                    if (OwnerComboBoxSelection.OfficeMember == null)
                    {
                        OwnerComboBoxSelection.OfficeMember = new Identity(IdentityService.User);
                    }
                    // Checks are turned off so that seeding does not set off the start-to-end
                    // recalculation in the callbacks.
                    isCheckDateEnable = false;

                    EndDateOnly.Value = TelroVo.Core.Mobile.Abstractions.Helpers.Utilities.GetDateTimeNowWithMinInterval(appointmentDefaultDurationMinutes, 5);
                    EndTimeOnly.Value = EndDateOnly.Value;                    
                    // The start is one duration before the seeded end: with 60 minutes and an end
                    // at 11:00, the start is 10:00.
                    StartDateOnly.Value = EndDateOnly.Value.GetValueOrDefault().AddMinutes(-appointmentDefaultDurationMinutes);
                    StartTimeOnly.Value = StartDateOnly.Value;
                    isCheckDateEnable = true;

                    SelectedReminderSpanOption = ReminderSpanOptions.First();
                    // In creation mode the first available color is the default.
                    SelectedColor = Colors.First();
                }
                else
                {
                    CaseComboBoxSelection.Selected = initializeAppointment.AppointmentCase;
                    OwnerComboBoxSelection.OfficeMember = initializeAppointment.AppointmentOwner;

                    #region SelectedType
                    var SelectedType_ = Types.FirstOrDefault(it => it.Id == initializeAppointment.Appointment.Type);
                    // An unknown stored type id falls back to the first available type.
                    SelectedType.Value = SelectedType_ == null ? Types.First() : SelectedType_; //avoid null
                    #endregion

                    #region Subject
                    // Set after the type, so the stored subject replaces the description that the
                    // type callback may have copied in.
                    Subject.Value = initializeAppointment.Appointment.Subject;
                    #endregion

                    #region Description
                    Description = initializeAppointment.Appointment.Description;
                    #endregion

                    #region Date and Time
                    isCheckDateEnable = false;
                    // The end fields are set before the start fields with checks off, so the last
                    // rule update uses the final start.
                    EndDateOnly.Value = initializeAppointment.Appointment.EndDate;
                    EndTimeOnly.Value = initializeAppointment.Appointment.EndDate;
                    StartDateOnly.Value = initializeAppointment.Appointment.StartDate;
                    StartTimeOnly.Value = initializeAppointment.Appointment.StartDate;
                    isCheckDateEnable = true;
                    #endregion

                    #region AllDay
                    // Applied after the dates, so a stored all-day flag snaps the loaded start and
                    // end to 00:00:00 and 23:59:59.
                    AllDay = initializeAppointment.Appointment.AllDay.GetValueOrDefault();
                    #endregion

                    #region SelectedReminderSpanOption
                    // Reminders are matched by int value; with no match, the first option is used.
                    var selectedReminderSpanOption = ReminderSpanOptions.FirstOrDefault(it => (int)it.Value == initializeAppointment.Appointment.Reminder);
                    SelectedReminderSpanOption = selectedReminderSpanOption == null ? ReminderSpanOptions.First() : selectedReminderSpanOption; //avoid null
                    #endregion

                    #region PartecipantComboBoxSelection
                    // Replaces the participant collection with one built from the stored
                    // participants.
                    PartecipantComboBoxSelection = TelroVo.Legal.Mobile.Models.Participant.GeneralParticipant.GeneralObservableParticipants(initializeAppointment.Appointment.Participants);
                    #endregion

                    #region SelectedLocationValue
                    // Set after the type, so the stored location replaces any location that the
                    // type callback wrote.
                    SelectedLocationValue = initializeAppointment.Appointment.Location;
                    #endregion

                    #region SelectedColor
                    //set default color correttly
                    var selectedColor = Colors.FirstOrDefault(it => it.Id == initializeAppointment.Appointment.IdColor);
                    // An unknown stored color id falls back to the first available color.
                    SelectedColor = selectedColor == null ? Colors.First() : selectedColor; //avoid null
                    #endregion

                    #region IsPrivateEvent
                    // Copied last, after the case has been assigned directly rather than through
                    // the case message, which would have cleared this flag.
                    IsPrivateEvent = initializeAppointment.Appointment.IsPrivateEvent;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        #endregion
    }
}
