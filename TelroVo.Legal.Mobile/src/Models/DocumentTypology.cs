/*
 * Document kinds with explicit numbers from -1 to 21, so reordering members does not change any
 * value. Several members carry Display and EnumMember names with an underscore, which is the text
 * a serializer honoring EnumMember writes and reads in place of the member name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TelroVo.Legal.Mobile.Models
{
    public enum DocumentTypology
    {
        /// <summary>
        /// Undefined is -1, so an unset field, which is 0, reads as Generic, not Undefined.
        /// </summary>
        Undefined = -1,
        Generic = 0,
        Compiled = 1,
        Email = 2,
        Memo = 3,
        [Display(Name = "Phone_Report"), EnumMember(Value = "Phone_Report")]
        PhoneReport = 4,
        [Display(Name = "Digital_Dictation"), EnumMember(Value = "Digital_Dictation")]
        DigitalDictation = 5,
        Template = 6,
        [Display(Name = "Jura_Document"), EnumMember(Value = "Jura_Document")]
        JuraDocument = 7,
        /// <summary>
        /// The text form here is Jura_Attachement, which differs from the member name by more than
        /// the underscore.
        /// </summary>
        [Display(Name = "Jura_Attachement"), EnumMember(Value = "Jura_Attachement")]
        JuraAttachment = 8,
        [Display(Name = "Jura_Search"), EnumMember(Value = "Jura_Search")]
        JuraSearch = 9,
        [Display(Name = "Internal_Template"), EnumMember(Value = "Internal_Template")]
        InternalTemplate = 10,
        [Display(Name = "Court_Message"), EnumMember(Value = "Court_Message")]
        CourtMessage = 11,
        [Display(Name = "Billing_Document"), EnumMember(Value = "Billing_Document")]
        BillingDocument = 12,
        PdfCopy = 13,
        IdentityDocument = 14,
        [Display(Name = "Reminder_Document"), EnumMember(Value = "Reminder_Document")]
        ReminderDocument = 15,
        SignedDocument = 16,
        EInvoiceDocument = 17,
        Hyperlink = 18,
        DocumentList = 19,
        DocumentListItem = 20,
        PdfForm = 21
    }
}
