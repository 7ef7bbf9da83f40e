/*
 * Holds one calendar appointment or task and adds display helpers that turn its dates into
 * localized text. The constructor resolves the localization and translation services from
 * ServiceHost, and the two hearing-date lines use them for the culture and the translated "today"
 * word. Each line is built on its first read and then cached, so later changes to the dates,
 * AllDay or the culture do not alter it. IsCourtCase copies its value into the linked Case, and
 * ColorHex falls back to a style gray when unset.
 */
using TelroVo.Legal.Mobile.Models.Calendar;
using System;
using System.Collections.Generic;
using System.Text;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("Appointment")]
    public class Appointment : ListItemBase
    {
        private readonly ILocalizationService localizationService;
        private readonly ITranslationService translationService;

        public Appointment()
        {
            // Resolved once at construction, so the date lines below use whatever services
            // ServiceHost returned at that moment.
            this.localizationService = ServiceHost.Services.Resolve<ILocalizationService>();
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        public WKCalendarCategory? TypeCategory { get; set; }
        public TaskCategory? Category { get; set; }

        public ActivityTypeIcon ActivityTypeIcon { get; set; }

        public long Id { get; set; }

        public string Subject { get; set; }

        public string Location { get; set; }

        public bool? AllDay { get; set; }

        public DateTime? CompletionDate { get; set; }

        public string NotifiationCorrelationId { get; set; }

        public int LinkedTasksCount { get; set; }

        public bool HasReminder { get; set; }
        private TaskStatusState? status;
        public TaskStatusState? Status { get => status; set => SetProperty(ref status, value); }

        #region Helper Props
        public DateTime? StartingDateTime { get; set; }

        /// <summary>
        /// Data di scadenza
        /// </summary>
        public DateTime? EndingDateTime { get; set; }

        public DateTime? CreationDate { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? ReminderDueDate { get; set; }

        private string hearingDateLine1;
        /// <summary>
        /// Stringa composta che esprime la data e l'orario d'inizio dell'udienza
        /// </summary>
        public string HearingDateLine1
        {
            get
            {
                // Null means not built yet; if the builder returns null, it runs again on the next
                // read.
                if (hearingDateLine1 == null)
                {
                    hearingDateLine1 = SetHearingDateLine1();
                }

                return hearingDateLine1;
            }
        }

        private string hearingDateLine2;
        /// <summary>
        /// Stringa composta che esprime la data e l'orario di fine dell'udienza
        /// </summary>
        public string HearingDateLine2
        {
            get
            {
                // The empty string returned for same-day entries is cached like any other value.
                if (hearingDateLine2 == null)
                {
                    hearingDateLine2 = SetHearingDateLine2();
                }

                return hearingDateLine2;
            }
        }

        /// <summary>
        /// Numero di giorni rimanenti alla data di inizio dell'appuntamento
        /// </summary>
        public int RemainingTime
        {
            get
            {
                // A missing start becomes DateTime.MinValue, which gives a large negative count.
                // Only the date part counts: a start tomorrow at any hour gives 1, and a start
                // yesterday gives -1.
                DateTime date = StartingDateTime ?? default;
                return (int)((date.Date - DateTime.Today).TotalDays);
            }
        }
        #endregion

        public bool OwnerIsGroup { get; set; }

        public User Owner { get; set; }

        public Case Case { get; set; }

        private bool isCourtCase;

        [JsonIgnore]
        public bool IsCourtCase { 
            get => isCourtCase;
            set
            {
                isCourtCase = value;
                // Only the Case present at assignment receives the flag; a Case set later keeps
                // its own value.
                if (Case != null)
                {
                   Case.IsCourtCase = isCourtCase;
                }
            } 
        }

        private string colorHex;

        public string ColorHex
        {
            get
            {
                // Null, empty or whitespace-only values read back as the WkGray3 style color in
                // hex, and the stored field stays unchanged.
                if (string.IsNullOrWhiteSpace(colorHex))
                {
                    return Utilities.GetColorFromStyleKey("WkGray3").ToHex();
                }

                return colorHex;
            }
            set => colorHex = value;
        }

        public IEnumerable<User> Owners { get; set; }

        #region Court Info (data label)

        public string CourtName { get; set; }

        public string CourtCaseNumber { get; set; }

        public string InstructorJudge { get; set; }

        #endregion

        /// <summary>
        /// Builds the start line. The day part is the translated "General.Today" text when the
        /// start falls on the current date, and otherwise uses the "dd MMM yyyy" pattern in the
        /// current culture.
        /// </summary>
        private string SetHearingDateLine1()
        {
            DateTime start = StartingDateTime.GetValueOrDefault();
            // Missing dates become DateTime.MinValue, so two missing dates count as the same day.
            DateTime end = EndingDateTime.GetValueOrDefault();
            var culture = localizationService.CurrentCultureInfo;

            string day = start.Date == DateTime.Now.Date
                ? translationService.GetString("General.Today", null)
                : start.ToString("dd MMM yyyy", culture);

            // All-day entries show only the day, with no times.
            if (AllDay.GetValueOrDefault())
            {
                return day;
            }

            if (start.Date == end.Date)
            {
                return $"{day}, {start.ToString("t", culture)} - {end.ToString("t", culture)}";
            }

            return $"{day}, {start.ToString("t", culture)}";
        }

        private string SetHearingDateLine2()
        {
            DateTime start = StartingDateTime.GetValueOrDefault();
            DateTime end = EndingDateTime.GetValueOrDefault();
            var culture = localizationService.CurrentCultureInfo;

            string day = end.Date == DateTime.Now.Date
                ? translationService.GetString("General.Today", null)
                : end.ToString("dd MMM yyyy", culture);

            // This is checked before AllDay, so every same-day entry, all-day or not, gets an
            // empty second line.
            if (start.Date == end.Date)
            {
                return string.Empty;
            }

            if (AllDay.GetValueOrDefault())
            {
                return day;
            }

            // Timed multi-day entries end with the end day followed by its short time.
            return $"{day}, {end.ToString("t", culture)}";
        }
    }
}
