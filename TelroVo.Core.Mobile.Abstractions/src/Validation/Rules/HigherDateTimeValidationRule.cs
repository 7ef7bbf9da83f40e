using System;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Core.Mobile.Abstractions.Validation.Rules
{
    /// <summary>
    /// Validation rules to check if a datetime value is higher than a specific one
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class HigherDateTimeValidationRule<T> : ValidationRuleBase<T>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of HigherDateTimeValidationRule
        /// </summary>
        /// <param name="validationDate">Date to compare</param>
        /// <param name="keyMessage">Key of the message to show</param>
        /// <param name="showDataInErrorMessage">Whether the message contains the date to compare</param>
        /// <param name="checkTimeDate">Whether the time is compared too</param>
        /// <param name="durationMinues">Minimum difference in minutes</param>
        public HigherDateTimeValidationRule(DateTime? validationDate, string keyMessage = "General.ErrorHigherDateTimeValidation",
            bool showDataInErrorMessage = true, bool checkTimeDate = true, int durationMinues = 0)
        {
            ValidationDate = validationDate;
            KeyMessage = keyMessage;
            ShowDataInErrorMessage = showDataInErrorMessage;
            CheckTimeDate = checkTimeDate;
            DurationMinues = durationMinues;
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
        /// Determina se la data da confrontare include il tempo
        /// </summary>
        private bool CheckTimeDate { get; set; }

        /// <summary>
        /// Durata evneto minuti
        /// </summary>
        private int DurationMinues { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Method used to check if the value passed is valid or not
        /// </summary>
        /// <param name="value">A value to check</param>
        /// <returns></returns>
        public override bool Check(T value)
        {
            // Null values and a missing comparison date both pass, leaving requiredness to other
            // rules.
            if (value == null) return true;

            // Nel caso in cui dovessi validare una property con DateTime a null non va applicata la validazione
            if (!ValidationDate.HasValue) return true;

            var valueToCheck = Convert.ToDateTime(value);
            var result = false;

            if (CheckTimeDate)
            {
                // Requires more than DurationMinues minutes after the comparison, e.g. with 30 a
                // value 30 minutes later fails and 31 passes.
                result = (valueToCheck - ValidationDate.GetValueOrDefault()).TotalMinutes > DurationMinues;
            }
            else
            {
                // Date only: compared by year, then month, then day, ignoring time; the same day
                // fails.
                result = valueToCheck.Year > ValidationDate.GetValueOrDefault().Year
                    || (valueToCheck.Year == ValidationDate.GetValueOrDefault().Year
                    && valueToCheck.Month > ValidationDate.GetValueOrDefault().Month)
                    || (valueToCheck.Year == ValidationDate.GetValueOrDefault().Year
                    && valueToCheck.Month == ValidationDate.GetValueOrDefault().Month
                    && valueToCheck.Day > ValidationDate.GetValueOrDefault().Day);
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
                    // The translated message takes the comparison date as {0}, formatted as
                    // dd/MM/yyyy.
                    return string.Format(TranslationService.GetString(KeyMessage),
                        ValidationDate.GetValueOrDefault().ToString("dd/MM/yyyy"));
                }

                return TranslationService.GetString(KeyMessage);
            }
            return string.Empty;
        }
        #endregion Methods
    }
}
