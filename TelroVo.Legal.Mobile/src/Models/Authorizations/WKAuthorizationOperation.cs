/*
 * Gathers the authorization operation names into one static class of string constants, so callers
 * refer to a member instead of typing the text. Each value is the string itself, and for most
 * members it equals the member name. Later groups add dotted prefixes, a changed case or a
 * different prefix, so the value, not the name, is what any matching code sees. Area names live in
 * WKAuthorizationArea, and a few values here repeat one of them.
 */
namespace TelroVo.Legal.Mobile.Models.Authorizations
{
    /// <summary>
    /// Members are const, so the compiler copies each value into every call site. Changing a value
    /// here takes effect elsewhere only after that code is rebuilt, and no value can be changed at
    /// run time.
    /// </summary>
    public static class WKAuthorizationOperation
    {
        public const string Anonymization = "Anonymization";
        /// <summary>
        /// New, Edit, View, Delete and similar values hold no area text, so the string alone does
        /// not say which part of the app an operation belongs to.
        /// </summary>
        public const string New = "New";
        public const string Edit = "Edit";
        public const string View = "View";
        public const string Delete = "Delete";
        public const string Duplicate = "Duplicate";
        public const string Archive = "Archive";
        public const string Reopen = "Reopen";
        public const string NewProcedure = "NewProcedure";
        public const string NewEmail = "NewEmail";
        public const string NewPhoneReport = "NewPhoneReport";
        public const string NewHyperlink = "NewHyperlink";
        public const string ImportDocument = "ImportDocument";
        public const string ImportEmail = "ImportEmail";
        public const string Property = "Property";
        public const string History = "History";
        public const string OpenInContentSystem = "OpenInContentSystem";
        public const string UndoChanges = "UndoChanges";
        public const string CheckIn = "CheckIn";
        public const string EmailAccount = "EmailAccount";
        public const string Reply = "Reply";
        public const string Forward = "Forward";
        public const string SendAsEmail = "SendAsEmail";
        public const string SetAsBilled = "SetAsBilled";
        public const string ManageElettronicPayment = "ManageElettronicPayment";
        public const string ViewElettronicPayment = "ViewElettronicPayment";
        public const string OpenFinancialYear = "OpenFinancialYear";
        public const string ManageTimePeriod = "ManageTimePeriod";
        public const string CaseSetup = "CaseSetup";
        public const string IdentitySetup = "IdentitySetup";
        public const string CalendarTaskSetup = "CalendarTaskSetup";
        public const string DocumentSetup = "DocumentSetup";
        /// <summary>
        /// TimeSheetSetup and the TimeSheet values further down spell TimeSheet with a capital S.
        /// The area constant Timesheet and the value of TimeSheetManager use a lower-case s.
        /// </summary>
        public const string TimeSheetSetup = "TimeSheetSetup";
        public const string AccountingSetup = "AccountingSetup";
        public const string OfficeSetup = "OfficeSetup";
        public const string NewMemo = "NewMemo";
        public const string AccountingManagement = "AccountingManagement";
        public const string ManageAuthorization = "ManageAuthorization";
        public const string NewDigitalDictation = "NewDigitalDictation";
        public const string ImportDigitalDictation = "ImportDigitalDictation";
        public const string TranscriptDictation = "TranscriptDictation";
        public const string ModifyDigitalDictation = "ModifyDigitalDictation";
        public const string ConfigureAudioDevice = "ConfigureAudioDevice";
        public const string DeleteDigitalDictation = "DeleteDigitalDictation";
        public const string ViewDigitalDictation = "ViewDigitalDictation";
        public const string ManageAuthorizationModules = "ManageAuthorizationModules";
        public const string OptionSetup = "OptionSetup";
        public const string AccessAllData = "AccessAllData";
        public const string ManageObjectAuthorizations = "ManageObjectAuthorizations";
        public const string Print = "Print";
        public const string NewPastExpense = "NewPastExpense";
        public const string NewPastDisbursment = "NewPastDisbursment";
        public const string NewPastProvision = "NewPastProvision";
        public const string NewImportProvision = "NewImportProvision";
        public const string NewExpense = "NewExpense";
        public const string NewDisbursment = "NewDisbursment";
        public const string NewThirdPartyFund = "NewThirdPartyFund";
        public const string EditPastItem = "EditPastItem";
        public const string DeletePastItem = "DeletePastItem";
        public const string ManageBillingClient = "ManageBillingClient";
        public const string NewInvoice = "NewInvoice";
        public const string NewProvision = "NewProvision";
        public const string NewCreditNote = "NewCreditNote";
        /// <summary>
        /// Draft and final bill documents get a separate key for each action, so
        /// ViewDraftBillDocument and ViewFinalBillDocument are distinct strings and each must be
        /// matched on its own.
        /// </summary>
        public const string EditDraftBillDocument = "EditDraftBillDocument";
        public const string DeleteDraftBillDocument = "DeleteDraftBillDocument";
        public const string DeleteFinalBillDocument = "DeleteFinalBillDocument";
        public const string GenerateDraftBillDocument = "GenerateDraftBillDocument";
        public const string ViewDraftBillDocument = "ViewDraftBillDocument";
        public const string SendDraftBillDocumentAsMail = "SendDraftBillDocumentAsMail";
        public const string GenerateFinalBillDocument = "GenerateFinalBillDocument";
        public const string ViewFinalBillDocument = "ViewFinalBillDocument";
        public const string SaveFinal = "SaveFinal";
        public const string SendFinalBillDocumentAsMail = "SendFinalBillDocumentAsMail";
        public const string NewPayment = "NewPayment";
        public const string ManageCaseDocumentsFolders = "ManageCaseDocumentsFolders";
        public const string MassiveInvoiceOperations = "MassiveInvoiceOperations";
        public const string ManageObjectPartyTypeAuthorizations = "ManageObjectPartyTypeAuthorizations";
        public const string NewExport = "NewExport";
        public const string OpenExport = "OpenExport";
        public const string UndoExport = "UndoExport";
        public const string GlobalSettingsSetup = "GlobalSettingsSetup";
        public const string AppointmentCopyTo = "AppointmentCopyTo";
        public const string InternetConnectionSetup = "InternetConnectionSetup";
        public const string Export28150 = "Export28150";
        public const string NewImport = "NewImport";
        public const string BillingSetup = "BillingSetup";
        /// <summary>
        /// Here the value adds a dot after CollaborationPortal, which is also a value in
        /// WKAuthorizationArea, so the string is CollaborationPortal.ShareCase while the member
        /// name has no dot.
        /// </summary>
        public const string CollaborationPortalShareCase = "CollaborationPortal.ShareCase";
        public const string CollaborationPortalShareDocument = "CollaborationPortal.ShareDocument";
        public const string CopyDocTo = "CopyDocTo";
        public const string LogActivitiesSetup = "LogActivitiesSetup";
        public const string OpenIntegratedContent = "OpenIntegratedContent";
        public const string SaveAsPdf = "SaveAsPdf";
        public const string ViewFinancialData = "ViewFinancialData";
        /// <summary>
        /// The SetupAdv group keeps a dot between SetupAdv and the rest in every value but drops it
        /// from the member names; for example, SetupAdvCaseTypes holds SetupAdv.CaseTypes.
        /// </summary>
        public const string SetupAdvCaseNumbering = "SetupAdv.CaseNumbering";
        public const string SetupAdvCaseTypes = "SetupAdv.CaseTypes";
        public const string SetupAdvPartyType = "SetupAdv.PartyType";
        public const string SetupAdvCaseExtraFields = "SetupAdv.CaseExtraFields";
        public const string SetupAdvCaseConflictCheck = "SetupAdv.CaseConflictCheck";
        public const string SetupAdvIdeLinkType = "SetupAdv.IdeLinkType";
        public const string SetupAdvIdeProfiles = "SetupAdv.IdeProfiles";
        public const string SetupAdvIdeExtraFields = "SetupAdv.IdeExtraFields";
        public const string DocumentVersioning = "DocumentVersioning";
        public const string MultipleFeeTable = "MultipleFeeTable";
        public const string InternalRates = "InternalRates";
        public const string TimeSliceConfiguration = "TimeSliceConfiguration";
        public const string ActivitySheet = "ActivitySheet";
        public const string PriceAgreement = "PriceAgreement";
        public const string BillingItemTypeSetup = "BillingItemTypeSetup";
        public const string PasswordExpirationPolicy = "PasswordExpirationPolicy";
        public const string AuthorizationGroups = "AuthorizationGroups";
        /// <summary>
        /// The value is AccountingAdv.Multiple, with a dot the member name leaves out.
        /// </summary>
        public const string AccountingAdvMultiple = "AccountingAdv.Multiple";
        public const string Reminder = "Reminder";

        /// <summary>
        /// Same string as WKAuthorizationArea.Calculations, but a separate constant in a separate
        /// class. A change to one leaves the other as it is, and the two would then no longer
        /// match.
        /// </summary>
        public const string Calculations = "Calculations";

        public const string TimeSheetTypes = "TimeSheetTypes";
        public const string TimeSheetPreferences = "TimeSheetPreferences";
        public const string TimeSheetGlobalSetting = "TimeSheetGlobalSetting";
        public const string TwinfieldSynch = "TwinfieldSynch";
        public const string FortnoxSynch = "FortnoxSynch";
        /// <summary>
        /// The member name is TimeSheetManager but the value is TimesheetManager with a lower-case
        /// s, so the value and the name differ in case.
        /// </summary>
        public const string TimeSheetManager = "TimesheetManager";

        /// <summary>
        /// These are two distinct keys: SetupAdvBillingMulticurrency holds
        /// SetupAdv.BillingMulticurrency, while BillingMulticurrency holds the bare word, so they
        /// never compare equal.
        /// </summary>
        public const string SetupAdvBillingMulticurrency = "SetupAdv.BillingMulticurrency";
        public const string BillingMulticurrency = "BillingMulticurrency";

        /// <summary>
        /// The value starts with Setup, the same text as WKAuthorizationArea.Setup, not with
        /// Operation as the member name does; the text after the dot, OnlinePayment, appears in the
        /// name.
        /// </summary>
        public const string OperationOnlinePayment = "Setup.OnlinePayment";
    }
}
