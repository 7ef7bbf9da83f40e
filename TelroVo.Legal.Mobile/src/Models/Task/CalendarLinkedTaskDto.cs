using System;
using System.Text.Json.Serialization;

#nullable enable

namespace TelroVo.Legal.Mobile.Models.Task
{
    /// <summary>
    /// Linked task Dto
    /// </summary>
    [Core.Mobile.Abstractions.Annotations.WKModel("CalendarLinkedTask")]
    public class CalendarLinkedTaskDto : Core.Mobile.Abstractions.Models.Common.ListItemBase
    {
        /// <summary>
        /// Gets or sets OwnerFullName
        /// </summary>
        public string? OwnerFullName { get; set; }

        /// <summary>
        /// Gets or sets OwnerFirstName
        /// </summary>
        public string? OwnerFirstName { get; set; }

        /// <summary>
        /// Gets or sets OwnerMiddleName
        /// </summary>
        public string? OwnerMiddleName { get; set; }

        /// <summary>
        /// Gets or sets OwnerLastName
        /// </summary>
        public string? OwnerLastName { get; set; }

        /// <summary>
        /// Gets or sets TaskTypeId
        /// </summary>
        public int? TaskTypeId { get; set; }

        /// <summary>
        /// Gets or sets TaskTypeName
        /// </summary>
        public string? TaskTypeName { get; set; }

        /// <summary>
        /// Gets or sets Subject
        /// </summary>
        public string? Subject { get; set; }

        /// <summary>
        /// Gets or sets Reminder
        /// </summary>
        public int? Reminder { get; set; }

        /// <summary>
        /// Gets or sets CreationUserID
        /// </summary>
        public int? CreationUserID { get; set; }

        /// <summary>
        /// Gets or sets DueDate
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Gets or sets OwnerId
        /// </summary>
        public int? OwnerId { get; set; }

        /// <summary>
        /// Gets or sets OwnerGroupId
        /// </summary>
        public int? OwnerGroupId { get; set; }

        /// <summary>
        /// Gets or sets TaskStatus
        /// </summary>
        public int? TaskStatus { get; set; }

        /// <summary>
        /// Gets or sets TaskStatusID
        /// </summary>
        public int? TaskStatusID { get; set; }

        /// <summary>
        /// Gets or sets StatusName
        /// </summary>
        public string? StatusName { get; set; }

        /// <summary>
        /// Gets or sets IdColor
        /// </summary>
        public int? IdColor { get; set; }

        /// <summary>
        /// Gets or sets Location
        /// </summary>
        public string? Location { get; set; }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        [JsonIgnore]
        public new int Id { get; set; }

        /// <summary>
        /// Sets Id from the serialized "Id" field
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("Id")]
        private int IdAlternate
        {
            // Write-only alias that fills Id from the serialized "Id" field while the new Id
            // itself is ignored by the serializer.
            set => Id = value;
        }

        /// <summary>
        /// Gets HasReminder da Reminder
        /// </summary>
        public bool HasReminder => this.Reminder.GetValueOrDefault() > 0;

        /// <summary>
        /// OwnerInitials
        /// </summary>
        public string? OwnerInitials
        {
            get
            {
                // Initials are built from first and last name only; the middle name and full name
                // are not used.
                return TelroVo.Core.Mobile.Abstractions.Helpers.Utilities.GetInitials(this.OwnerFirstName, this.OwnerLastName);
            }
        }

        /// <summary>
        /// Gets Or sets OwnerColorHex
        /// </summary>
        public string OwnerColorHex
        {
            // When no colour is set, or it is null or whitespace, the getter falls back to the
            // WkGray3 style colour, so it never returns an empty value; the setter still stores
            // the raw input.
            get => !string.IsNullOrWhiteSpace(this.OwnercolorHex) ? this.OwnercolorHex : Core.Mobile.Abstractions.Helpers.Utilities.GetColorFromStyleKey("WkGray3").ToHex();
            set => this.OwnercolorHex = value;
        }

        /// <summary>
        /// Gets Or sets ColorHex
        /// </summary>
        public string ColorHex
        {
            // Same fallback as the owner colour: a blank task colour reads back as the WkGray3
            // style colour.
            get => !string.IsNullOrWhiteSpace(this.colorHex) ? this.colorHex : Core.Mobile.Abstractions.Helpers.Utilities.GetColorFromStyleKey("WkGray3").ToHex();
            set => this.colorHex = value;
        }

        /// <summary>
        /// Gets or sets SelectedType
        /// </summary>
        [JsonIgnore]
        public TelroVo.Legal.Mobile.Models.Calendar.CalendarActivityTypeSelectorDto SelectedType { get; set; }

        /// <summary>
        /// Gets or sets IsNewLinkedTask
        /// </summary>
        [JsonIgnore]
        public bool IsNewLinkedTask { get; set; }

        /// <summary>
        /// Gets or sets TicksCreation
        /// </summary>
        [JsonIgnore]
        public long TicksCreation { get; set; }

        /// <summary>
        /// Backing field for OwnerColorHex; it may hold null or whitespace, which the getter hides.
        /// </summary>
        private string? OwnercolorHex;

        /// <summary>
        /// Backing field for ColorHex; it keeps whatever was last set, including blanks.
        /// </summary>
        private string? colorHex;
    }
}
