/*
 * Represents one timesheet entry as a list item. It holds the type name, description, recording
 * time, duration, amount, owner, case and the lock and review flags. It also offers read-only
 * display strings derived from these fields.
 */
using System;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Models.Common
{
    [WKModel("TimesheetBase")]
    public class TimesheetBaseDto : ListItemBase
    {
        private readonly ILocalizationService localizationService;

        /// <summary>
        /// Resolves the localization service at every construction, deserialization included. If
        /// that yields null, reading RecordingDateTimeLine throws NullReferenceException.
        /// </summary>
        public TimesheetBaseDto() 
        {
            localizationService = ServiceHost.Services.Resolve<ILocalizationService>();
        }
        

        public string TimesheetTypeName { get; set; }
        public string Description { get; set; }
        public DateTime? RecordingDateTime { get; set; }
        public double? Duration { get; set; }
        public double? TotalAmount { get; set; }
                
        /// <summary>
        /// The interpolation uses the current culture, not the localization service. A null amount
        /// gives an empty string, and 1234.5 gives 1,234.50 under an English culture.
        /// </summary>
        [JsonIgnore]
        public string FormatTotalAmount => $"{TotalAmount:n}" ?? "";
        
        public string FormattedDuration { get; set; }
        public long Id { get; set; }

        private string recordingDateTimeLine;

        /// <summary>
        /// A null RecordingDateTime falls back to DateTime.MinValue and so shows the year 0001.
        /// Month abbreviations follow the culture of the localization service.
        /// </summary>
        public string RecordingDateTimeLine => RecordingDateTime.GetValueOrDefault().ToString("dd MMM yyyy", localizationService.CurrentCultureInfo);

        public User Owner { get; set; }
        public Case Case { get; set; }
        public bool IsLocked { get; set; }
        public bool IsReviewed { get; set; }

        public string OwnerInitials => Owner?.Initials ?? string.Empty;
        /// <summary>
        /// With no owner, the color falls back to transparent in hex form and OwnerInitials falls
        /// back to an empty string.
        /// </summary>
        public string OwnerColorHex => Owner?.ColorHex ?? Xamarin.Forms.Color.Transparent.ToHex();
    }
}
