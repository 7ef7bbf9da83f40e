/*
 * Groups the authorization area names as string constants, one per app section, so code can use a
 * member instead of a literal string. Being const, each value is built into calling code at
 * compile time, so a changed value takes effect only once those callers are recompiled.
 */
namespace TelroVo.Legal.Mobile.Models.Authorizations
{
    public static class WKAuthorizationArea
    {
        public const string Case = "Case";
        public const string Identity = "Identity";
        public const string Calendar = "Calendar";
        public const string Task = "Task";
        public const string Document = "Document";
        public const string Timesheet = "Timesheet";
        public const string Accounting = "Accounting";
        public const string Search = "Search";
        public const string Setup = "Setup";
        /// <summary>
        /// From here some values join two words with a dot while the member name drops it, so code
        /// matching a key must use the dotted string, such as Timesheet.Case.
        /// </summary>
        public const string TimesheetCase = "Timesheet.Case";
        public const string AccountingCase = "Accounting.Case";
        public const string Billing = "Billing";
        public const string BillingCase = "Billing.Case";
        public const string BillingAdvanced = "Billing.Advanced";
        public const string CollaborationPortal = "CollaborationPortal";
        public const string Lamylex = "Lamylex";
        public const string LexNet = "LexNet";
        public const string AuthorizationProfile = "Authorization.Profile";
            
        public const string Calculations = "Calculations";
        public const string PolisWeb = "PolisWeb";
        public const string PCTFiling = "PCTFiling";
        public const string EBarreau = "EBarreau";
        public const string DataBox = "DataBox";
            
        public const string ManagementReport = "ManagementReport";
        public const string SendArchiveArchiviationSystem = "SendArchiveArchiviationSystem";
    }
}
