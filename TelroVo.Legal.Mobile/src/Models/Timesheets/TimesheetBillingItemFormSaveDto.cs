#pragma warning disable S2376, CA1505 // Write-only properties are not valid => It is valid when is code behind
#pragma warning disable IDE0090 // Use 'new(...)'

using System;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Helpers;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Model for Timesheet form
    /// </summary>
    public class TimesheetBillingItemFormSaveDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        /// <summary>
        /// proprieda interna per salvare la quantità del Time-investment
        /// </summary>
        [JsonIgnore]
        private double? quantity;

        /// <summary>
        /// proprieda interna per salvare la DateTime del Time-investment
        /// </summary>
        [JsonIgnore]
        private DateTime? dateTimeQuantity;

        /// <summary>
        /// proprieda interna per salvare la Decimal del Time-investment
        /// </summary>
        [JsonIgnore]
        private double? decimalTimeQuantity;

        /// <summary>
        /// proprieda interna per salvare la proprietà della Billing Item
        /// </summary>
        [JsonIgnore]
        private bool isBilling;

        /// <summary>
        /// proprieda interna per salvare il ciclo di stato sopo colegato al Billing Status
        /// </summary>
        [JsonIgnore]
        private BillingStatusEnum billingStatus;

        /// <summary>
        /// proprieda interna per salvare la quantità degli
        /// </summary>
        [JsonIgnore]
        private double? amountExternal;

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets BillingItemTypeId
        /// </summary>
        public int BillingItemTypeId { get; set; }

        /// <summary>
        /// Gets or Sets BillingItemTypeName
        /// </summary>
        public string BillingItemTypeName { get; set; }

        /// <summary>
        /// Gets or Sets BillingItemTypeKind
        /// </summary>
        public BillingItemKind BillingItemTypeKind { get; set; }

        /// <summary>
        /// Gets or Sets BillingItemTypeCode
        /// </summary>
        public string BillingItemTypeCode { get; set; }

        /// <summary>
        /// Gets or Sets BillingCategoryId
        /// </summary>
        public int BillingCategoryId { get; set; }

        /// <summary>
        /// Gets or Sets BillingCategoryKind
        /// </summary>
        public BillingCategoryKind BillingCategoryKind { get; set; }

        /// <summary>
        /// Gets or Sets BillingCategoryCode
        /// </summary>
        public string BillingCategoryCode { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets Quantity
        /// </summary>
        public double? Quantity
        {
            get => this.quantity;
            set
            {
                // Only a real change recomputes the amount, so repeated binding updates with the
                // same value do nothing.
                if (this.SetProperty(ref this.quantity, value)) // check se è cambiata così evito un ciclo infinito
                {
                    double? dec;

                    // per una TimeBased
                    if (this.BillingCategoryKind == BillingCategoryKind.TimeBased)
                    {
                        // Quantity holds minutes for time-based items, so 90 minutes becomes 1.5
                        // hours before the hourly rate is applied; with a null quantity or rate
                        // the amount becomes null.
                        dec = this.Quantity / 60; // porto i minuti in ore

                        // Amount is derived here: 1.5 hours at a rate of 200 gives 300. Setting
                        // AmountExternal does not write back to the rate, because its setter skips
                        // time- and unit-based kinds.
                        this.AmountExternal = dec * this.RateExternal;
                    }
                    else if (this.BillingCategoryKind == BillingCategoryKind.UnitBased)
                    {
                        // Unit-based quantity is already in units, so 3 units at 50 gives 150.
                        dec = this.Quantity;
                        this.AmountExternal = dec * this.RateExternal;
                    }
                }
            }
        }

        /// <summary>
        /// proprità per gestire la quantità deil time.investment (config backend timetracking.input)
        /// nel caso di time-picker andiamo a leggere e impostare l'ora e il/minuti
        /// </summary>
        [JsonIgnore]
        public DateTime? DateTimeQuantity
        {
            get => this.dateTimeQuantity;
            set
            {
                if (this.SetProperty(ref this.dateTimeQuantity, value))
                {
                    // The picked clock value is turned into total minutes, so a picker showing
                    // 01:30 stores 90 as Quantity and recomputes the amount.
                    this.Quantity = Utilities.ConvertDatetimeTotalMinutes(this.dateTimeQuantity);
                }
            }
        }

        /// <summary>
        /// proprità per gestire la quantità deil time.investment (config backend timetracking.input)
        /// nel caso di time-manula (Decimal) convertiamo le ore in minuti
        /// </summary>
        [JsonIgnore]
        public double? DecimalTimeQuantity
        {
            get => this.decimalTimeQuantity;
            set
            {
                if (this.SetProperty(ref this.decimalTimeQuantity, value))
                {
                    // Decimal hours become minutes, so 1.25 gives 75; a null input gives a null
                    // Quantity.
                    this.Quantity = this.decimalTimeQuantity * 60;
                }
            }
        }

        /// <summary>
        /// Gets or Sets ManuallyBilled
        /// </summary>
        public bool ManuallyBilled { get; set; }

        /// <summary>
        /// Gets or Sets Currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// proprità del Billing Item
        /// </summary>
        [JsonIgnore]
        public bool IsBilling
        {
            get => this.isBilling;
            set
            {
                // Only an actual change rewrites BillingStatus, which keeps the two setters from
                // calling each other in a loop.
                if (this.SetProperty(ref this.isBilling, value))
                {
                    // modifica il ciclo di stato dei BillingStatus
                    this.BillingStatus = this.isBilling
                        ? BillingStatusEnum.NotBilled
                        : BillingStatusEnum.NotBillable;
                }
            }
        }

        /// <summary>
        /// proprità dello state
        /// </summary>
        public BillingStatusEnum BillingStatus
        {
            get => this.billingStatus;
            set
            {
                // The backing field is written directly, not the property, so the IsBilling setter
                // does not run again. Any status other than NotBilled, not just NonBillable, reads
                // as not billing.
                if (this.SetProperty(ref this.billingStatus, value))
                {
                    // modifica il ciclo di stato dei IsBilling => è il suo domino inverso
                    this.isBilling = this.billingStatus == BillingStatusEnum.NotBilled;
                }
            }
        }

        /// <summary>
        /// Gets or Sets RateExternal
        /// </summary>
        public double? RateExternal { get; set; }

        /// <summary>
        /// Gets or Sets RateExternalDefault
        /// </summary>
        public double? RateExternalDefault { get; set; }

        /// <summary>
        /// Gets or Sets AmountExternal
        /// </summary>
        public double? AmountExternal
        {
            get => this.amountExternal;
            set
            {
                // Time- and unit-based amounts are derived from quantity and rate, so a direct set
                // here changes only the stored amount.
                if (this.SetProperty(ref this.amountExternal, value)
                    && this.BillingCategoryKind != BillingCategoryKind.TimeBased
                    && this.BillingCategoryKind != BillingCategoryKind.UnitBased)
                {
                    // For a flat item the amount is the rate, so they are kept equal.
                    if (this.BillingCategoryKind == BillingCategoryKind.Flat)
                    {
                        this.RateExternal = this.amountExternal;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or Sets AmountExternalDefault
        /// </summary>
        public double? AmountExternalDefault { get; set; }

        /// <summary>
        /// Gets or Sets RateInternal
        /// </summary>
        public double? RateInternal { get; set; }

        /// <summary>
        /// Gets or Sets RateInternalDefault
        /// </summary>
        public double? RateInternalDefault { get; set; }

        /// <summary>
        /// Gets or Sets AmountInternal
        /// </summary>
        public double? AmountInternal { get; set; }

        /// <summary>
        /// Gets or Sets AmountInternalDefault
        /// </summary>
        public double? AmountInternalDefault { get; set; }

        /// <summary>
        /// Gets or Sets Position
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gets or Sets FeeTableCode
        /// </summary>
        public string FeeTableCode { get; set; }

        /// <summary>
        /// Gets or Sets DeductionStatus
        /// </summary>
        public DeductionStatusEnum? DeductionStatus { get; set; }

        /// <summary>
        /// Gets Or Sets BillingItemCategoryUnit
        /// </summary>
        public string BillingItemCategoryUnit { get; set; }

        /// <summary>
        /// Gets or Sets RecordingTime
        /// </summary>
        public DateTime? RecordingTime { get; set; }

        /// <summary>
        /// Initializes a new instance of the TimesheetBillingItemFormSaveDto class
        /// (needed by the Json serializer)
        /// </summary>
        public TimesheetBillingItemFormSaveDto()
        {
            // no implement
        }

        /// <summary>
        /// Carica un oggetto TimesheetBillingItemFormSaveDto da converitre a usare con il mapper esplicitando la tipologia billign
        /// </summary>
        /// <param name="timesheetBillingItemFormSaveDto">Oggetto BillingItemTypeListDto</param>
        /// <param name="billingTimeFormat"> tipo di billingTime, time/manual</param>
        public TimesheetBillingItemFormSaveDto(
            TimesheetBillingItemFormSaveDto timesheetBillingItemFormSaveDto,
            BillingTimeFormatEnum billingTimeFormat)
        {
            // Rates are copied before AmountExternal and Quantity, so the later Quantity setter
            // multiplies by the copied rate. The source must not be null, because it is
            // dereferenced here before any null check.
            this.RateExternal = timesheetBillingItemFormSaveDto.RateExternal;
            this.RateExternalDefault = timesheetBillingItemFormSaveDto.RateExternalDefault;
            this.RateInternal = timesheetBillingItemFormSaveDto.RateInternal;
            this.RateInternalDefault = timesheetBillingItemFormSaveDto.RateInternalDefault;
            // For a flat item this also overwrites RateExternal with the source amount.
            this.AmountExternal = timesheetBillingItemFormSaveDto.AmountExternal;
            this.AmountExternalDefault = timesheetBillingItemFormSaveDto.AmountExternalDefault;
            this.AmountInternal = timesheetBillingItemFormSaveDto.AmountInternal;
            this.AmountInternalDefault = timesheetBillingItemFormSaveDto.AmountInternalDefault;
            this.RecordingTime = timesheetBillingItemFormSaveDto.RecordingTime;

            this.BillingCategoryCode = timesheetBillingItemFormSaveDto.BillingCategoryCode;
            this.BillingCategoryId = timesheetBillingItemFormSaveDto.BillingCategoryId;
            this.BillingItemTypeName = timesheetBillingItemFormSaveDto.BillingItemTypeName;
            // The category kind must be set before Quantity, because the Quantity setter picks its
            // formula from it.
            this.BillingCategoryKind = timesheetBillingItemFormSaveDto.BillingCategoryKind;
            this.BillingItemCategoryUnit = timesheetBillingItemFormSaveDto.BillingItemCategoryUnit;
            this.BillingItemTypeCode = timesheetBillingItemFormSaveDto.BillingItemTypeCode;
            this.BillingItemTypeId = timesheetBillingItemFormSaveDto.BillingItemTypeId;
            this.BillingItemTypeKind = timesheetBillingItemFormSaveDto.BillingItemTypeKind;
            this.Currency = timesheetBillingItemFormSaveDto.Currency;
            // Setting the status also sets the isBilling field to match.
            this.BillingStatus = timesheetBillingItemFormSaveDto.BillingStatus;
            this.DeductionStatus = timesheetBillingItemFormSaveDto.DeductionStatus;
            this.Description = timesheetBillingItemFormSaveDto.Description;
            this.FeeTableCode = timesheetBillingItemFormSaveDto.FeeTableCode;
            this.Id = timesheetBillingItemFormSaveDto.Id;
            this.ManuallyBilled = timesheetBillingItemFormSaveDto.ManuallyBilled;
            this.Position = timesheetBillingItemFormSaveDto.Position;
            // For time- and unit-based items this recomputes AmountExternal from the copied
            // quantity and rate, replacing the amount copied above.
            this.Quantity = timesheetBillingItemFormSaveDto.Quantity;

            if (timesheetBillingItemFormSaveDto?.BillingCategoryKind == BillingCategoryKind.TimeBased)
            {
                // verifica se il field abilitalto per Time Picker o Time Decimal del BillingItem
                if (billingTimeFormat == BillingTimeFormatEnum.TimePicker)
                {
                    // The stored minutes are shown again as a clock value for the picker; if the
                    // conversion yields the same minutes, Quantity is unchanged and no recompute
                    // happens.
                    this.DateTimeQuantity = Utilities.AddMinutesToDate(timesheetBillingItemFormSaveDto.Quantity);
                }
                else
                {
                    // Minutes are shown as decimal hours, so 90 becomes 1.5; setting it writes
                    // back 90, which is the same Quantity.
                    this.DecimalTimeQuantity = timesheetBillingItemFormSaveDto.Quantity / 60;
                }
            }
        }

        /// <summary>
        /// Carica un oggetto TimesheetBillingItemTypeDto da converitre a usare con il mapper esplicitando la tipologia billign
        /// </summary>
        /// <param name="timesheetTypeBillingItemDto">Oggetto TimesheetTypeBillingItemDto</param>
        /// <param name="position">Posizionde della riga</param>
        /// <param name="feeTableCode">tabella Tariffaria di riferimento</param>
        /// <param name="currency">Valuta del billingItem Default is EUR</param>
        /// <param name="billingTimeFormat"> tipo di billingTime, time/manual</param>
        public TimesheetBillingItemFormSaveDto(
            TimesheetTypeBillingItemDto timesheetTypeBillingItemDto,
            int position,
            string feeTableCode,
            string currency,
            BillingTimeFormatEnum billingTimeFormat)
        {
            // BillingItemType must not be null here, although the later kind checks use
            // null-conditional access.
            this.BillingCategoryCode = timesheetTypeBillingItemDto.BillingItemType.BillingCategoryCode;
            this.BillingCategoryId = timesheetTypeBillingItemDto.BillingItemType.BillingCategoryId ?? 0;
            this.BillingItemTypeName = timesheetTypeBillingItemDto.BillingItemType.Name;
            // A missing category kind falls back to the enum default, which may match none of the
            // kinds below, so Quantity then stays unset.
            this.BillingCategoryKind = timesheetTypeBillingItemDto.BillingItemType.BillingCategoryKind ?? default;
            this.BillingItemCategoryUnit = timesheetTypeBillingItemDto.BillingItemType.BillingCategoryMeasureUnit;
            this.BillingItemTypeCode = timesheetTypeBillingItemDto.BillingItemType.Code;
            // The type id is a long and is narrowed to int here.
            this.BillingItemTypeId = (int)timesheetTypeBillingItemDto.BillingItemType.Id;
            this.BillingItemTypeKind = timesheetTypeBillingItemDto.BillingItemType.KindId;
            this.Currency = currency;

            // somma delle non billable al Enum per lo state
            this.BillingStatus = timesheetTypeBillingItemDto.BillingItemType.NotBillable == true
                ? BillingStatusEnum.NotBillable
                : BillingStatusEnum.NotBilled;
            // RateExternal is never set by this constructor, so every amount derived below is null
            // until a rate is assigned.
            this.DeductionStatus = null;
            this.Description = timesheetTypeBillingItemDto.DefaultDescription;
            this.FeeTableCode = feeTableCode;
            this.Id = 0;
            this.Position = position;

            // verifica la tipologia del TimesheetTypeBillingItemDto.BillingItemType.BillingCategoryKind
            if (timesheetTypeBillingItemDto?.BillingItemType?.BillingCategoryKind == BillingCategoryKind.TimeBased)
            {
                // The default time amount is taken as minutes, the same unit as Quantity.
                this.Quantity = timesheetTypeBillingItemDto.DefaultTimeAmount;

                // verifica se il field abilitalto per Time Picker o Time Decimal del BillingItem
                if (billingTimeFormat == BillingTimeFormatEnum.TimePicker)
                {
                    // The editable clock or decimal field is filled from the default minutes, so
                    // the form opens with the default duration.
                    this.DateTimeQuantity = Utilities.AddMinutesToDate(this.Quantity);
                }
                else
                {
                    // For example, a 30-minute default shows as 0.5 hours.
                    this.DecimalTimeQuantity = this.Quantity / 60;
                }
            }
            else if (timesheetTypeBillingItemDto?.BillingItemType?.BillingCategoryKind == BillingCategoryKind.UnitBased)
            {
                this.Quantity = timesheetTypeBillingItemDto.DefaultUnitAmount;
            }
            else if (timesheetTypeBillingItemDto?.BillingItemType?.BillingCategoryKind == BillingCategoryKind.Flat)
            {
                // A flat item has no quantity; its amount follows the rate, not this field.
                this.Quantity = 0;
            }

            this.RecordingTime = null;
        }

        /// <summary>
        ///  Initializes Carica un oggetto BillingItemTypeListDto da converitre a usare con il mapper esplicitando la tipologia billign
        /// default time basen con time Picker
        /// </summary>
        /// <param name="billingItemTypeListDto">Oggetto BillingItemTypeListDto</param>
        /// <param name="position">Posizionde della riga</param>
        /// <param name="feeTableCode">tabella Tariffaria di riferimento</param>
        /// <param name="currency">Valuta del billingItem Default is EUR</param>
        public TimesheetBillingItemFormSaveDto(
            BillingItemTypeListDto billingItemTypeListDto,
            int position,
            string feeTableCode,
            string currency)
        {
            // Builds a fresh, billable line from a plain item type. It has no default amounts, and
            // time-based lines get no picker or decimal value until one is set.
            this.BillingCategoryCode = billingItemTypeListDto.BillingCategoryCode;
            this.BillingCategoryId = billingItemTypeListDto.BillingCategoryId ?? 0;
            this.BillingItemTypeName = billingItemTypeListDto.Name;
            this.BillingCategoryKind = billingItemTypeListDto.BillingCategoryKind ?? default;
            this.BillingItemCategoryUnit = billingItemTypeListDto.BillingCategoryMeasureUnit;
            this.BillingItemTypeCode = billingItemTypeListDto.Code;
            this.BillingItemTypeId = billingItemTypeListDto.Id;
            this.BillingItemTypeKind = billingItemTypeListDto.KindId;
            this.Currency = currency;

            // somma delle non billable al Enum per lo state
            this.BillingStatus = BillingStatusEnum.NotBilled;
            this.DeductionStatus = null;
            this.Description = string.Empty;
            this.FeeTableCode = feeTableCode;
            this.Id = 0;
            this.Position = position;
            // Quantity starts at 0, which computes an amount only once a rate is present.
            this.Quantity = 0;
            this.RecordingTime = null;
        }
    }
}
