namespace TelroVo.Legal.Mobile.Models
{
    using System.Text.Json.Serialization;

    public class Color
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Hex { get; set; }

        [JsonPropertyName("a")]
        public double Alpha { get; set; }

        [JsonPropertyName("r")]
        public double Red { get; set; }

        [JsonPropertyName("g")]
        public double Green { get; set; }

        [JsonPropertyName("b")]
        public double Blue { get; set; }

        public long Numeric { get; set; }
    }
}

namespace TelroVo.Legal.Mobile.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Json.Serialization;
    using TelroVo.Core.Mobile.Abstractions;
    using TelroVo.Core.Mobile.Abstractions.Annotations;
    using TelroVo.Core.Mobile.Abstractions.Extensions;
    using TelroVo.Core.Mobile.Abstractions.Helpers;
    using TelroVo.Core.Mobile.Abstractions.Models;
    using TelroVo.Core.Mobile.Abstractions.Models.Common;
    using TelroVo.Core.Mobile.Abstractions.Models.Remote;
    using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
    using TelroVo.Core.Mobile.Abstractions.ViewModels;
    using Converters;

    public class TimesheetSearchParameters : SearchParameters
    {
        public DateTime? StartingDateTime { get; set; }

        public DateTime? EndingDateTime { get; set; }

        public bool? OnlyMine { get; set; } = false;

        public TimesheetSearchParameters(int currentPage, int offset, string fullTextFilter = null, IList<SortCondition> sortConditions = null, long? ownerId = null, long? caseId = null,
            DateTime? startingDateTime = null, DateTime? endingDateTime = null, bool? onlyMine = false) : base(currentPage, offset, fullTextFilter, sortConditions, null)
        {
            // Only the dates and the onlyMine flag are set here; the base call passes null for the
            // advanced filter conditions, so this type never carries them.
            this.StartingDateTime = startingDateTime;
            this.EndingDateTime = endingDateTime;
            OnlyMine = onlyMine;
            // Reassigned after the base constructor already set it from the same argument; the
            // result is the same value either way.
            this.FullTextFilter = fullTextFilter;
            // OwnerId and CaseId exist only on the base class, and no base constructor used here
            // takes them, so they are assigned after it returns.
            this.OwnerId = ownerId;
            this.CaseId = caseId;
        }
    }

    [WKModel("CompleteTask")]
    public class CompleteTaskDto : WKModelBase
    {
        public long TaskId { get; set; }
        public DateTime CompletionDate { get; set; }
        public string NotifiationCorrelationId { get; set; }
    }

    /// <summary>
    /// DTO CourtCase.
    /// </summary>
    public class CourtCase : WKModelBase
    {
        /// <summary>
        /// InstructorJudge property.
        /// </summary>
        public string InstructorJudge { get; set; }

        /// <summary>
        /// CourtSection property.
        /// </summary>
        public string CourtSection { get; set; }

        /// <summary>
        /// CaseConstitution property.
        /// </summary>
        public string CaseConstitution { get; set; }

        /// <summary>
        /// CourtInstance property.
        /// </summary>
        public long? CourtInstance { get; set; }

        /// <summary>
        /// OriginatingProcess property.
        /// </summary>
        public string OriginatingProcess { get; set; }

        /// <summary>
        /// TrialStatus property.
        /// </summary>
        public string TrialStatus { get; set; }

        /// <summary>
        /// Constitution property.
        /// </summary>
        public string Constitution { get; set; }

        /// <summary>
        /// IntroductoryAct property.
        /// </summary>
        public string IntroductoryAct { get; set; }

        /// <summary>
        /// CourtCaseNumber property.
        /// </summary>
        public string CourtCaseNumber { get; set; }

        /// <summary>
        /// CourtName property.
        /// </summary>
        public string CourtName { get; set; }

        /// <summary>
        /// CourtType property.
        /// </summary>
        public CourtType CourtType { get; set; }

        /// <summary>
        /// Id property.
        /// </summary>
        public long? Id { get; set; }
    }

    /// <summary>
    /// DTO CreateAppointment.
    /// </summary>
    [WKModel("CreateAppointment")]
    public class CreateAppointment : WKModelBase
    {
    }

    /// <summary>
    /// DTO Document.
    /// </summary>
    [WKModel("FolderAndDocument")]
    public class Document : ListItemBase
    {
        /// <summary>
        /// Id property.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Title property.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Extension property.
        /// </summary>
        public string Extension { get; set; }

        public EmailDto EmailDto { get; set; }

        [JsonIgnore]
        public bool IsVisibleAttach
        {
            get
            {
                // The attachment indicator needs all three conditions at once: an EmailDto
                // present, at least one attachment, and an Email typology. A document of another
                // typology never shows it, whatever its EmailDto holds.
                if (EmailDto == null || EmailDto.AttachmentsCount <= 0 || Typology != DocumentTypology.Email)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Extension is appended as it stands, so it is expected to carry its own leading dot; a
        /// null Title or Extension simply drops out of the concatenation.
        /// </summary>
        [JsonIgnore]
        public string TitleAndExtension => Title + Extension;

        /// <summary>
        /// Typology property.
        /// </summary>
        public DocumentTypology Typology { get; set; }

        /// <summary>
        /// Size property.
        /// </summary>
        public long? Size { get; set; }

        /// <summary>
        /// LastModifiedDate property.
        /// </summary>
        public DateTime? LastModifiedDate { get; set; }

        /// <summary>
        /// HasFollowUp property.
        /// </summary>
        public bool HasFollowUp { get; set; }

        /// <summary>
        /// FollowUpId property.
        /// </summary>
        public long? FollowUpId { get; set; }

        /// <summary>
        /// Owner property.
        /// </summary>
        public User Owner { get; set; }

        /// <summary>
        /// Case property.
        /// </summary>
        public Case Case { get; set; }

        /// <summary>
        /// IsPreviewAvailable property.
        /// </summary>
        public bool IsPreviewAvailable { get; set; }

        /// <summary>
        /// IsPropertiesAvailable property.
        /// </summary>
        public bool IsPropertiesAvailable { get; set; }

        /// <summary>
        /// IsShareAvailable property.
        /// </summary>
        [JsonPropertyName("IsDownloadAvailable")]
        public bool IsShareAvailable { get; set; }
    }

    /// <summary>
    /// DTO EmailDto.
    /// </summary>
    [WKModel("EmailDto")]
    public class EmailDto
    {
        /// <summary>
        /// State property.
        /// </summary>
        public WKEmailState? State { get; set; }

        /// <summary>
        /// AttachmentsCount property.
        /// </summary>
        public int AttachmentsCount { get; set; }
    }

    /// <summary>
    /// DTO ExpressionFilter.
    /// </summary>
    public class ExpressionFilter
    {
        /// <summary>
        /// PropertyName property.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Value property.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// How Value or Values is compared against PropertyName; the meaning of each member lies in
        /// the Comparison type.
        /// </summary>
        public Comparison Comparison { get; set; }

        /// <summary>
        /// Operator property.
        /// </summary>
        public BitWiseOperator Operator { get; set; }

        /// <summary>
        /// Holds several operands for comparisons that take a list, alongside the single Value.
        /// </summary>
        public List<object> Values { get; set; }
    }

    /// <summary>
    /// DTO FolderAndDocument.
    /// </summary>
    [WKModel("FolderAndDocument")]
    public class FolderAndDocument : Document
    {
        /// <summary>
        /// IsDocument property.
        /// </summary>
        public bool IsDocument { get; set; }

        /// <summary>
        /// A folder whose typology is Compiled is treated as a custom folder; a document is never
        /// one, whatever its typology.
        /// </summary>
        public bool IsCustomFolder => !IsDocument && Typology == DocumentTypology.Compiled;

        /// <summary>
        /// Name property.
        /// </summary>
        public string Name { get; set; }

        [JsonIgnore]
        public string TitleFolderAndDocument
        {
            get
            {
                // Name wins over Title for folders and documents alike whenever it holds non-blank
                // text. Title is the fallback only when Name is null, empty or whitespace.
                if (!IsDocument && !string.IsNullOrWhiteSpace(Name))
                {
                    return Name;
                }
                else if (IsDocument && !string.IsNullOrWhiteSpace(Name))
                {
                    return Name;
                }
                else
                {
                    return Title;
                }
            }
        }

        /// <summary>
        /// Extension is appended even for folders, where it is normally empty, so a folder shows
        /// its name alone.
        /// </summary>
        [JsonIgnore]
        public string TitleFolderAndDocumentAndExtension => TitleFolderAndDocument + Extension;

        /// <summary>
        /// ParentFolderId property.
        /// </summary>
        public int? ParentFolderId { get; set; }

        /// <summary>
        /// IsRootFolder property.
        /// </summary>
        public bool IsRootFolder { get; set; }
        /// <summary>
        /// True only when there is no parent id and the item is not flagged as the root. A node
        /// that has no parent and is also not the declared root counts as the fake root.
        /// </summary>
        public bool IsFakeRoot => !ParentFolderId.HasValue && !IsRootFolder;

        /// <summary>
        /// NrOfDocuments property.
        /// </summary>
        public int NrOfDocuments { get; set; }

        /// <summary>
        /// NrOfFolders property.
        /// </summary>
        public int NrOfFolders { get; set; }

        [JsonIgnore]
        public string CompletePath
        {
            get
            {
                // The path is computed lazily on first read and cached. Once the setter assigns
                // any non-null value, that value is returned unchanged from then on, and a later
                // change to Name is not reflected.
                if (completePath == null)
                {
                    if (IsFakeRoot)
                    {
                        // The fake root shows just its own name, and a null Name becomes an empty
                        // string, so the getter never returns null here. Any other folder is shown
                        // as one level below, for example "Docs" becomes "..\Docs".
                        completePath = Name ?? "";
                    }
                    else
                    {
                        completePath = $@"..\{Name}";
                    }
                }

                return completePath;
            }

            set
            {
                // The setter goes through SetProperty so that bound views are notified when the
                // page assigns a computed path.
                SetProperty(ref completePath, value);
            }
        }

        /// <summary>
        /// Path della cartella completo, questo campo non è restituito nelle API, ma viene calcolato nella pagina
        /// </summary>
        [JsonIgnore]
        private string completePath;
    }

    public class GenericComboBoxSelection : WKModelBase
    {
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                SetProperty(ref description, value);
            }
        }
    }

    public class GenericComboBoxSelection<T> : GenericComboBoxSelection
    {
        private T selected;
        public T Selected
        {
            get
            {
                return selected;
            }
            set
            {
                SetProperty(ref selected, value);
            }
        }

        public GenericComboBoxSelection()
        {
        }

        public GenericComboBoxSelection(T selected)
        {
            this.Selected = selected;
        }

        public GenericComboBoxSelection(T selected, string description)
        {
            this.Selected = selected;
            // Only this overload capitalises the first character. A null description reaches the
            // extension method as is, and Description set by the other constructors is left
            // untouched.
            this.Description = description.FirstCharToUpper();
        }
    }

    /// <summary>
    /// DTO GlobalSearchCount.
    /// </summary>
    [WKModel("GlobalSearchCount")]
    public class GlobalSearchCount : WKModelBase
    {
        /// <summary>
        /// Count property.
        /// </summary>
        public int Count { get; set; }

        public string TemporaryIds { get; set; }
        public int Id { get; set; }
    }

    /// <summary>
    /// DTO GlobalSearchParameters.
    /// </summary>
    public class GlobalSearchParameters
    {
        /// <summary>
        /// GlobalSearchCategory property.
        /// </summary>
        public GlobalSearchCategory GlobalSearchCategory { get; set; }

        /// <summary>
        /// FullTextFilter property.
        /// </summary>
        public string FullTextFilter { get; set; }
    }

    /// <summary>
    /// DTO Identity.
    /// </summary>
    [WKModel("Identity")]
    public class Identity : User
    {
        /// <summary>
        /// Code property.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// VatNumber property.
        /// </summary>
        public string VatNumber { get; set; }

        /// <summary>
        /// FullOfficialAddress property.
        /// </summary>
        public string FullOfficialAddress { get; set; }

        /// <summary>
        /// IsOfficeMember property.
        /// </summary>
        public bool IsOfficeMember { get; set; }

        /// <summary>
        /// IsGroupName and GroupName are client-only and excluded from JSON; the constructor that
        /// takes them builds a header row that groups identities in a list.
        /// </summary>
        [JsonIgnore]
        public bool IsGroupName { get; set; }

        [JsonIgnore]
        public string GroupName { get; set; }

        public Identity()
        {
        }

        public Identity(bool isGroupName, string groupName)
        {
            IsGroupName = isGroupName;
            GroupName = groupName;
        }

        /// <summary>
        /// Copies only the listed User fields. FullName and the other ListItemBase state are not
        /// carried over, and a null user throws here.
        /// </summary>
        public Identity(User user, bool isFirstItem = false)
        {
            this.Id = user.Id;
            this.FirstName = user.FirstName;
            this.MiddleName = user.MiddleName;
            this.IdentityType = user.IdentityType;
            this.LastName = user.LastName;
            this.ColorHex = user.ColorHex;
            this.IsFirstItem = isFirstItem;
        }

        public Identity(UserInformation userInformation, bool isFirstItem = false)
        {
            // The Id is taken from IdentityId rather than from any user id. The type is forced to
            // Neutral, since UserInformation provides none.
            this.Id = userInformation.IdentityId;
            this.FirstName = userInformation.FirstName;
            this.MiddleName = userInformation.MiddleName;
            this.LastName = userInformation.LastName;
            this.IdentityType = IdentityType.Neutral;
            this.ColorHex = userInformation.ColorHex;
            this.IsFirstItem = isFirstItem;
        }
    }

    /// <summary>
    /// "Soggetto-procedimento" DTO
    /// </summary>
    [WKModel("IdentityParty")]
    public class IdentityParty : ListItemBase
    {
        #region Persona-procedimento information

        /// <summary>
        /// Property IdentityId
        /// </summary>
        [JsonPropertyName("identityId")]
        public long IdentityId { get; set; }

        [JsonPropertyName("typeId")]
        public long TypeId { get; set; }

        [JsonPropertyName("typePosition")]
        public long TypePosition { get; set; }

        [JsonPropertyName("partyTypeName")]
        public string PartyTypeName { get; set; }

        [JsonPropertyName("reference")]
        public string Reference { get; set; }

        [JsonPropertyName("fullName")]
        public string FullName { get; set; }

        [JsonPropertyName("firstName")]
        public string FirstName { get; set; }

        [JsonPropertyName("middleName")]
        public string MiddleName { get; set; }

        [JsonPropertyName("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Typed as object, so whatever JSON value the back end sends is accepted without being
        /// converted.
        /// </summary>
        [JsonPropertyName("roleId")]
        public object RoleId { get; set; }

        [JsonPropertyName("juridicalRoleName")]
        public string JuridicalRoleName { get; set; }

        [JsonPropertyName("linkedIdentities")]
        public IEnumerable<IdentityParty> LinkedIdentities { get; set; }

        /// <summary>
        /// Property needed for the tree view library
        /// </summary>
        public IEnumerable<IdentityParty> Nodes
        {
            get
            {
                // Reading Nodes has a side effect: it marks the first linked identity as the first
                // item, so the tree view can style it. Nodes returns null when there are no links
                // and an empty sequence when the list is empty.
                if (this.LinkedIdentities != null && this.LinkedIdentities.Any())
                {
                    this.LinkedIdentities.First().IsFirstItem = true;
                }

                return this.LinkedIdentities;
            }
        }

        [JsonPropertyName("isLinkedIdentity")]
        public bool IsLinkedIdentity { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// Property Cellulare
        /// </summary>
        [JsonPropertyName("mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// Property Telefono
        /// </summary>
        [JsonPropertyName("telephone")]
        public string Telephone { get; set; }

        /// <summary>
        /// Property Skype
        /// </summary>
        [JsonPropertyName("skype")]
        public string Skype { get; set; }

        [JsonPropertyName("parentIdentityId")]
        public long ParentIdentityId { get; set; }

        [JsonPropertyName("id")]
        public long Id { get; set; }

        private string colorHex;

        public string ColorHex
        {
            get
            {
                // A missing or blank colour falls back to the AccentColor style resource. The
                // getter therefore never returns blank, but it depends on application resources
                // being loaded.
                if (string.IsNullOrWhiteSpace(colorHex))
                {
                    return Utilities.GetColorFromStyleKey("AccentColor").ToHex();
                }

                return colorHex;
            }

            set
            {
                colorHex = value;
            }
        }

        public string Initials => Utilities.GetInitials(FirstName, LastName);

        #endregion
    }

    public class ItemFilter
    {
        public string Description
        {
            get;
            set;
        }
    }

    public class ItemFilter<T> : ItemFilter
    {
        public T Value
        {
            get;
            set;
        }
    }

    public class MenuItem : WKViewModelBase
    {
        public string Key { get; set; }
        public string Description { get; set; }
        private bool selected;
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                this.SetProperty(ref this.selected, value);
            }
        }
    }

    public class MenuItem<T> : MenuItem
    {
        public T Value { get; set; }
    }


    public class NewCaseNote
    {
        public long Id { get; set; }
        public long CaseId { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// DTO Notification
    /// </summary>
    [WKModel("Notification")]
    public class Notification : ListItemBase
    {
        [JsonIgnore]
        public NotificationType NotificationType
        {
            get
            {
                // An event counts only when it has a reminder and the area is Events. Any category
                // other than Appointment, including a null category, is reported as a hearing.
                if (this.Event?.Reminder != null && this.AreaType == AreaNotificationType.Events)
                {
                    if (this.Event.Reminder.Category == TaskCategory.Appointment)
                    {
                        return NotificationType.Appointment;
                    }
                    else
                    {
                        return NotificationType.Hearing;
                    }
                }

                // A follow-up is recognised only in the FollowUps area. Every other combination,
                // including one where FollowUp and Event are both null, yields Unknow.
                if (this.FollowUp != null && this.AreaType == AreaNotificationType.FollowUps)
                {
                    return NotificationType.FollowUp;
                }

                return NotificationType.Unknow;
            }
        }

        /// <summary>
        /// FollowUp and Event are ignored by the serializer, so they must be filled in separately
        /// after the notification is deserialized.
        /// </summary>
        [JsonIgnore]
        public NotificationFollowUp FollowUp { get; set; }

        [JsonIgnore]
        public NotificationEvent Event { get; set; }

        /// <summary>
        /// Property correlationID
        /// </summary>
        public string CorrelationID { get; set; }

        /// <summary>
        /// Property client id that defines MOBILE, UX etc.
        /// </summary>
        public string ClientID { get; set; }

        /// <summary>
        /// Property Area Sessioni
        /// </summary>
        public string ClientType { get; set; }

        /// <summary>
        /// Property Sessione Udienza
        /// </summary>
        public long SessionId { get; set; }

        /// <summary>
        /// Property Body
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Property Area
        /// </summary>
        public string Area { get; set; }

        public AreaNotificationType AreaType
        {
            get
            {
                // The comparison ignores case, so "FollowUps" and "followups" both match. A null
                // Area throws here, and any unrecognised value maps to All.
                if (Area.ToLower().Equals("followups"))
                {
                    return AreaNotificationType.FollowUps;
                }

                if (Area.ToLower().Equals("events"))
                {
                    return AreaNotificationType.Events;
                }

                return AreaNotificationType.All;
            }
        }

        /// <summary>
        /// Property Persistence
        /// </summary>
        public string PersistenceType { get; set; }

        /// <summary>
        /// Property Status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Property Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Property CreationDate
        /// </summary>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Property deleted
        /// </summary>
        public bool Deleted { get; set; }
    }

    /// <summary>
    /// Notfication Event DTO
    /// </summary>
    [WKModel("NotificationEvent")]
    public class NotificationEvent : ListItemBase
    {
        /// <summary>
        /// Property Application ID
        /// </summary>
        public long AppId { get; set; }

        /// <summary>
        /// Property ActionType
        /// </summary>
        public long ActionType { get; set; }

        /// <summary>
        /// Property Reminder
        /// </summary>
        public NotificationEventReminder Reminder { get; set; }
    }

    /// <summary>
    /// Notification Event Reminder DTO
    /// </summary>
    [WKModel("NotificationEventReminder")]
    public class NotificationEventReminder : ListItemBase
    {
        /// <summary>
        /// Translation service of ViewModel
        /// </summary>
        private readonly ITranslationService translationService;

        /// <summary>
        /// Constructor of notification event profile
        /// </summary>
        public NotificationEventReminder()
        {
            // The translation service is resolved from the service host whenever an instance is
            // created, deserialization included. The host must therefore be initialised before any
            // reminder is built or read from JSON.
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        /// <summary>
        /// Property reminder date and time
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? ReminderDateTime { get; set; }

        /// <summary>
        /// Property Subject
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Property start date id format ISO 8601
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Property end date in format ISO 8601
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Property all day
        /// </summary>
        public bool? AllDay { get; set; }

        /// <summary>
        /// Property case id
        /// </summary>
        public long? CaseId { get; set; }

        /// <summary>
        /// Property case reference
        /// </summary>
        public string CaseReference { get; set; }

        /// <summary>
        /// Property Case Name
        /// </summary>
        public string CaseName { get; set; }

        /// <summary>
        /// Property Case Description
        /// </summary>
        public string CaseDescription { get; set; }

        /// <summary>
        /// Property location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Property Correlation Notification
        /// </summary>
        public string NotificationCorrelationId { get; set; }

        /// <summary>
        /// Property Category
        /// </summary>
        public TaskCategory? Category { get; set; }

        /// <summary>
        /// Property reminder span
        /// </summary>
        public long ReminderSpan { get; set; }

        /// <summary>
        /// Property Id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Property ReferenceName
        /// </summary>
        public string ReferenceName
        {
            get
            {
                var reference = string.Empty;
                // The reference code is placed before the case name only when it is non-blank;
                // Trim drops the trailing space when CaseName is null. For example "R12" with
                // "Smith" gives "R12 Smith", and a null reference returns CaseName, which may be
                // null.
                if (!string.IsNullOrWhiteSpace(CaseReference))
                {
                    reference = $"{CaseReference} {CaseName}";
                }
                else
                {
                    reference = CaseName;
                }

                return reference?.Trim();
            }
        }

        /// <summary>
        /// Message reminder depending on the start date
        /// </summary>
        public string ReminderMessage
        {
            get
            {
                const double MinuteInHour = 60d;
                // All three dates are required, even though EndDate is needed only for the
                // already-started message; any one missing yields an empty message.
                if (!this.ReminderDateTime.HasValue || !this.StartDate.HasValue || !this.EndDate.HasValue)
                {
                    return string.Empty;
                }

                // The start is measured against local current time and truncated toward zero. For
                // example, 59.9 minutes away gives 59, and 30 seconds in the past gives 0, so the
                // "starting now" message covers the whole minute around the start.
                var minutesFromNow = (int)(StartDate.Value - DateTime.Now).TotalMinutes;

                // start in future
                if (minutesFromNow > 0)
                {
                    // In 1h
                    if (minutesFromNow == MinuteInHour)
                    {
                        // A message is produced only for an exact 60 or for 1 to 59. From 61
                        // minutes upward it falls through to the empty string at the end.
                        return this.translationService.GetString("Notification.StartInAnHour");
                    }
                    else if (minutesFromNow < MinuteInHour)
                    {
                        // In xx minutes
                        if (minutesFromNow == 1)
                        {
                            // Singular text for exactly one minute; the plural text is used for 2
                            // to 59.
                            return string.Format(this.translationService.GetString("Notification.StartInNMinute"), (int)minutesFromNow);
                        }
                        else
                        {
                            return string.Format(this.translationService.GetString("Notification.StartInNMinutes"), (int)minutesFromNow);
                        }
                    }
                }
                else
                {
                    // start now
                    if (minutesFromNow == 0)
                    {
                        return this.translationService.GetString("Notification.StarRightNow");
                    }
                    else if (minutesFromNow < 0)
                    {
                        // Once the start has passed, the message appears only while the end is
                        // still ahead. After the end, the result is empty.
                        if ((this.EndDate.Value - DateTime.Now).TotalMinutes > 0)
                        {
                            // already started
                            return this.translationService.GetString("Notification.ItHasAlreadyStarted");
                        }
                    }
                }

                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Notification Follow Up DTO
    /// </summary>
    [WKModel("NotificationFollowUp")]
    public class NotificationFollowUp : ListItemBase
    {
        /// <summary>
        /// Property Data creazione
        /// </summary>
        public DateTimeOffset CreationDate { get; set; }

        /// <summary>
        /// Property Nome
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Property followup Id
        /// </summary>
        public long IdFollowUp { get; set; }

        /// <summary>
        /// Property Descrizione
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Property Stato del FollowUp
        /// </summary>
        public long StatusFollowUp { get; set; }

        /// <summary>
        /// Property Titolo
        /// </summary>
        public string TitleFollowUp { get; set; }

        /// <summary>
        /// Property Documento Id
        /// </summary>
        public long DocId { get; set; }

        /// <summary>
        /// Property document name
        /// </summary>
        public string DocName { get; set; }

        /// <summary>
        /// Property Documento Estensione
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Property document typology
        /// </summary>
        public DocumentTypology Typology { get; set; }

        /// <summary>
        /// Property Fascicolo Id
        /// </summary>
        public long CaseId { get; set; }

        /// <summary>
        /// Case name
        /// </summary>
        public string CaseName { get; set; }

        /// <summary>
        /// Property Fascicolo Codice
        /// </summary>
        public string CaseReference { get; set; }

        /// <summary>
        /// Property ById
        /// </summary>
        public long ById { get; set; }

        /// <summary>
        /// Property ByFirstName
        /// </summary>
        public string ByFirstName { get; set; }

        /// <summary>
        /// Property ByMiddleName
        /// </summary>
        public object ByMiddleName { get; set; }

        /// <summary>
        /// Property byLastName
        /// </summary>
        public string ByLastName { get; set; }

        /// <summary>
        /// Property Action
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Property Urgent
        /// </summary>
        public bool Urgent { get; set; }


        /// <summary>
        /// Property ReferenceName
        /// </summary>
        public string ReferenceName
        {
            get
            {
                var reference = string.Empty;
                // Builds the name exactly as the event reminder does: the code goes first only
                // when non-blank, and the result is trimmed.
                if (!string.IsNullOrWhiteSpace(CaseReference))
                {
                    reference = $"{CaseReference} {CaseName}";
                }
                else
                {
                    reference = CaseName;
                }

                return reference?.Trim();
            }
        }

        private string colorHex;

        /// <summary>
        /// Gets or sets the color hex.
        /// Get the default color if the colorHex is null.
        /// If this property isn't set, Xamarin Community Avatar View will assign a different color to each alpha-numeric character, 
        /// thus the FollowUp will be presented to the FollowUpAvatar with a completely arbitrary color
        /// </summary>
        /// <value>
        /// The color hex.
        /// </value>
        public string ColorHex
        {
            get
            {
                // A blank colour falls back to the WkGray3 style resource, so the avatar gets a
                // neutral colour instead of one derived from the initials.
                if (!string.IsNullOrWhiteSpace(this.colorHex))
                {
                    return this.colorHex;
                }

                return Utilities.GetColorFromStyleKey("WkGray3").ToHex();
            }

            set
            {
                this.colorHex = value;
            }
        }

        /// <summary>
        /// Initials are built from the author's first and last name. ByMiddleName is typed as
        /// object and is not used here.
        /// </summary>
        public string ByInitials => Utilities.GetInitials(ByFirstName, ByLastName);
    }

    public class OfficeMemberComboBoxSelection : WKModelBase
    {
        private Identity officeMember;
        public Identity OfficeMember
        {
            get
            {
                return officeMember;
            }
            set
            {
                SetProperty(ref officeMember, value);
            }
        }

        private IdentityGroup officeMemberGroup;
        public IdentityGroup OfficeMemberGroup
        {
            get
            {
                return officeMemberGroup;
            }
            set
            {
                SetProperty(ref officeMemberGroup, value);
            }
        }
    }

    /// <summary>
    /// DTO PartyDto.
    /// </summary>
    public class PartyDto : User
    {
        /// <summary>
        /// PartyTypeName property.
        /// </summary>
        public string PartyTypeName { get; set; }
    }

    /// <summary>
    /// API/DTO PartyTypeGroup.
    /// </summary>
    public class PartyTypeGroup
    {
        /// <summary>
        /// PartyTypeGroupName property.
        /// </summary>
        public string PartyTypeGroupName { get; set; }

        /// <summary>
        /// Parties property.
        /// </summary>
        public PartyDto[] Parties { get; set; }
    }

    /// <summary>
    /// DTO SearchParameters.
    /// </summary>
    public class SearchParameters
    {
        /// <summary>
        /// OwnerId property.
        /// </summary>
        public long? OwnerId { get; set; }

        /// <summary>
        /// CaseId property.
        /// </summary>
        public long? CaseId { get; set; }

        /// <summary>
        /// VirtualFolderId property.
        /// </summary>
        public long? VirtualFolderId { get; set; }

        /// <summary>
        /// CurrentPage property.
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// Offset property.
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// FilterConditions property.
        /// </summary>
        public System.Collections.Generic.IList<ExpressionFilter> FilterConditions { get; set; }

        /// <summary>
        /// SortConditions property.
        /// </summary>
        public IList<SortCondition> SortConditions { get; set; }
        /// <summary>
        /// A list of owner ids, separate from the single OwnerId; only one of the constructors
        /// fills it.
        /// </summary>
        public IList<long> Owner { get; set; }
        public string FullTextFilter { get; set; }
        public bool OnlyActive { get; set; }
        /// <summary>
        /// A name-to-value map of extra filters, sent as strings.
        /// </summary>
        public Dictionary<string, string> AdvancedFilterConditions { get; set; }

        /// <summary>
        /// Initializes a new instance of the SearchParameters class.
        /// </summary>
        public SearchParameters(int currentPage, int itemsForPage, string searchText = null,
                                IList<SortCondition> sort = null, Dictionary<string, string> additionalParams = null)
        {
            this.CurrentPage = currentPage;
            this.Offset = itemsForPage;
            this.FullTextFilter = searchText;
            this.SortConditions = sort;
            this.AdvancedFilterConditions = additionalParams;
        }

        /// <summary>
        /// Initializes a new instance of the SearchParameters class.
        /// </summary>
        public SearchParameters(int currentPage, int offset, List<long> owner, string fullTextFilter = null,
                                IList<SortCondition> sortConditions = null, Dictionary<string, string> advancedFilterConditions = null)
        {
            this.CurrentPage = currentPage;
            this.Offset = offset;
            this.Owner = owner;
            this.FullTextFilter = fullTextFilter;
            this.SortConditions = sortConditions;
            this.AdvancedFilterConditions = advancedFilterConditions;
        }

        /// <summary>
        /// Initializes a new instance of the SearchParameters class.
        /// </summary>
        public SearchParameters(int currentPage, int offset, bool onlyActive, string fullTextFilter)
        {
            this.CurrentPage = currentPage;
            this.Offset = offset;
            this.FullTextFilter = fullTextFilter;
            this.OnlyActive = onlyActive;
        }


        /// <summary>
        /// Initializes a new instance of the SearchParameters class.
        /// </summary>
        public SearchParameters(int currentPage, int offset, long? caseId, long? virtualFolderId, string fullTextFilter)
        {
            // This overload leaves SortConditions, FilterConditions and both owner fields null,
            // and OnlyActive false.
            this.CaseId = caseId;
            this.VirtualFolderId = virtualFolderId;
            this.CurrentPage = currentPage;
            this.Offset = offset;
            this.FullTextFilter = fullTextFilter;
        }

        /// <summary>
        /// Initializes a new instance of the SearchParameters class.
        /// </summary>
        public SearchParameters()
        {
        }
    }

    /// <summary>
    /// class SearchTask.
    /// </summary>
    [WKModel("SearchTask")]
    public class SearchTask : Appointment
    {
    }

    /// <summary>
    /// DTO SortCondition.
    /// </summary>
    public class SortCondition
    {
        /// <summary>
        /// PropertyName property.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Order property.
        /// </summary>
        public SortOrder Order { get; set; }

        /// <summary>
        /// UseProvider property.
        /// </summary>
        public bool UseProvider { get; set; }
    
        /// <summary>
        /// Initializes a new instance of the SortCondition class.
        /// </summary>
        public SortCondition(string propertyName, SortOrder order, bool useProvider = false)
        {
            this.PropertyName = propertyName;
            this.Order = order;
            this.UseProvider = useProvider;
        }
    }

    /// <summary>
    /// Classe che definisce i dati da passare ai grafici della timesheet 
    /// contiene le categorie dell billable/non billable e nomenclatore e non nomenclatore con i dati numerici da inserire nel tooltip ed in percentuale
    /// </summary>
    public class TimesheetChartData
    {
        /// <summary>
        /// Property Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property who describes the quantity of hours Non Billed
        /// </summary>
        public double NotBilled { get; set; }

        /// <summary>
        /// Property who describes the quantity of hours Billed
        /// </summary>
        public double Billed { get; set; }

        /// <summary>
        /// Property who describes the quantity of hours Non Billable
        /// </summary>
        public double NotBillable { get; set; }

        /// <summary>
        /// Prpperty Value
        /// </summary>
        public double Value { get; set; }
    }

    /// <summary>
    /// DTO UploadDocumentDTO.
    /// </summary>
    [WKModel("UploadDocumentDTO")]
    public class UploadDocumentDTO : ListItemBase
    {
        /// <summary>
        /// Title property.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Description property.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Extension property.
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// CaseId property.
        /// </summary>
        public int CaseId { get; set; }

        /// <summary>
        /// FolderId property.
        /// </summary>
        public long? FolderId { get; set; }

        /// <summary>
        /// FileCreationDate property.
        /// </summary>
        public DateTime FileCreationDate { get; set; }

        /// <summary>
        /// Initializes a new instance of the UploadDocumentDTO class.
        /// </summary>
        public UploadDocumentDTO()
        {
        }


        /// <summary>
        /// Initializes a new instance of the UploadDocumentDTO class.
        /// </summary>
        public UploadDocumentDTO(string fileName, string description, long caseId)
        {
            // The extension keeps its leading dot, as in ".pdf", and the title is the file name
            // without folder or extension. For "a/b.tar.gz" that gives ".gz" and "b.tar".
            var extension = System.IO.Path.GetExtension(fileName);
            var title = System.IO.Path.GetFileNameWithoutExtension( fileName);

            this.Extension = extension;
            this.Title = title;
            this.Description = description;
            // DateTime.Now is already local time, so ToLocalTime leaves the value unchanged.
            this.FileCreationDate = DateTime.Now.ToLocalTime();
            // The case id is narrowed to int without a check; a value above int.MaxValue wraps
            // silently, because the code is not in a checked context.
            this.CaseId = (int)caseId;
        }

        /// <summary>
        /// Initializes a new instance of the UploadDocumentDTO class.
        /// </summary>
        public UploadDocumentDTO(string title, string extension, string description, long caseId, long? folderId)
        {
            this.Extension = extension;
            this.Title = title;
            this.Description = description;
            this.FileCreationDate = DateTime.Now.ToLocalTime();
            this.CaseId = (int)caseId;
            this.FolderId = folderId;
        }
    }

    /// <summary>
    /// DTO User.
    /// </summary>
    [WKModel("User")]
    public class User : ListItemBase
    {
        /// <summary>
        /// Id property.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// FirstName property.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// MiddleName property.
        /// </summary>
        public string MiddleName { get; set; }

        /// <summary>
        /// FullName is sent as its own value and is not built from the name parts.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// LastName property.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// IdentityType property.
        /// </summary>
        public IdentityType IdentityType { get; set; }

        private string colorHex;

        /// <summary>
        /// Gets or sets the color hex.
        /// Get the default color if the colorHex is null.
        /// If this property isn't set, Xamarin Community Avatar View will assign a different color to each alpha-numeric character, 
        /// thus the user Avatar will be presented to the UserAvatar with a completely arbitrary color
        /// </summary>
        /// <value>
        /// The color hex.
        /// </value>
        public string ColorHex
        {
            get
            {
                // A blank colour falls back to WkGray3, so every user gets the same neutral avatar
                // colour instead of one chosen per character.
                if (!string.IsNullOrWhiteSpace(this.colorHex))
                {
                    return this.colorHex;
                }

                return Utilities.GetColorFromStyleKey("WkGray3").ToHex();
            }

            set
            {
                this.colorHex = value;
            }
        }

        /// <summary>
        /// Only the first and last names feed the initials; MiddleName is ignored.
        /// </summary>
        public string Initials => Utilities.GetInitials(FirstName, LastName);
    }

    /// <summary>
    /// DTO IdentityGroup.
    /// </summary>
    [WKModel("IdentityGroup")]
    public class IdentityGroup : ListItemBase
    {
        /// <summary>
        /// Id property.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Name property.
        /// </summary>
        public string Name { get; set; }
    }
}
