using System;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Core.Mobile.Abstractions.Validation.Rules
{
    /// <summary>
    /// Validation rules to check if a datetime value is within a maximum duration from a specific one
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DurationValidationRule<T> : ValidationRuleBase<T>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of DurationValidationRule
        /// </summary>
        /// <param name="validationDate">Date to compare</param>
        /// <param name="validationType">Maximum duration allowed</param>
        /// <param name="keyMessage">Key of the message to show</param>
        /// <param name="showDataInErrorMessage">Whether the message contains the date to compare</param>
        public DurationValidationRule(DateTime? validationDate, DurationValidationRuleType validationType = DurationValidationRuleType.MaxOneMonth,
            string keyMessage = "General.ErrorDurationDateTimeValidation", bool showDataInErrorMessage = true)
        {
            ValidationDate = validationDate;
            KeyMessage = keyMessage;
            ShowDataInErrorMessage = showDataInErrorMessage;
            ValidationType = validationType;
            ValidationMessage = SetMessage();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Data di confronto
        /// </summary>
        public DateTime? ValidationDate { get; set; }

        /// <summary>
        /// Key del messaggio da restituire in caso di validazione fallita
        /// </summary>
        private string KeyMessage { get; set; }

        /// <summary>
        /// Determina se il messaggio di errore deve contrnere anche la data di confronto
        /// </summary>
        private bool ShowDataInErrorMessage { get; set; }

        /// <summary>
        /// Tipo di durata intervallo di date
        /// </summary>
        private DurationValidationRuleType ValidationType { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Method used to check if the value passed is valid or not
        /// </summary>
        /// <param name="value">A value to check</param>
        /// <returns></returns>
        public override bool Check(T value)
        {
            // Null values and a missing comparison date both pass; requiredness is left to other
            // rules.
            if (value == null) return true;

            // Nel caso in cui dovessi validare una property con DateTime a null non va applicata la validazione
            if (!ValidationDate.HasValue) return true;

            // The value must convert to DateTime; other types throw here.
            var valueToCheck = Convert.ToDateTime(value);
            var result = false;

            if (ValidationType == DurationValidationRuleType.MaxActualDaysMonth)
            {
                // Span is the number of days in the comparison date's month, e.g. February 2024
                // gives 29 * 1440 = 41760 minutes.
                int daysOfCurrentMonth = DateTime.DaysInMonth(ValidationDate.GetValueOrDefault().Year, ValidationDate.GetValueOrDefault().Month);
                int minutesInMonth = 1440 * daysOfCurrentMonth;
                // Difference is absolute, so a date before the comparison date counts the same as
                // one after.
                result = Math.Abs((valueToCheck - ValidationDate.GetValueOrDefault()).TotalMinutes) <= (minutesInMonth);
            }
            else if (ValidationType == DurationValidationRuleType.MaxOneMonth)
            {
                // Fixed span: 30 days is 43200 minutes whatever the month.
                int maxDays = 30;
                int minutesInMonth = 1440 * maxDays;
                result = Math.Abs((valueToCheck - ValidationDate.GetValueOrDefault()).TotalMinutes) <= (minutesInMonth);
            }

            if (!result)
            {
                // Rebuilt on failure because ValidationDate is public and may have changed since
                // construction.
                ValidationMessage = SetMessage();
            }

            return result;
        }

        /// <summary>
        /// Imposta il messaggio di errore da visualizzare.
        /// </summary>
        /// <returns></returns>
        private string SetMessage()
        {
            if (ValidationDate.HasValue)
            {
                if (ShowDataInErrorMessage)
                {
                    return string.Format(TranslationService.GetString(KeyMessage),
                        ValidationDate.GetValueOrDefault().ToString("dd/MM/yyyy"));
                }

                return TranslationService.GetString(KeyMessage);
            }
            // Without a comparison date the message is empty; Check passes in that case anyway.
            return string.Empty;
        }

        /// <summary>
        /// Tipi di Validazione su intervallo durata data consentiti
        /// </summary>
        public enum DurationValidationRuleType
        {
            MaxOneMonth,
            MaxActualDaysMonth
        }
        #endregion Methods
    }
}
