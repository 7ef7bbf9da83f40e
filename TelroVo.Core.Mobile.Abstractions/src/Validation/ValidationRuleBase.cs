using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;

namespace TelroVo.Core.Mobile.Abstractions.Validation
{
    /// <summary>
    /// Base class for validation rule
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ValidationRuleBase<T> : IValidationRule<T>
    {
        public ITranslationService TranslationService { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationRuleBase{T}"/> class.
        /// </summary>
        public ValidationRuleBase(string validationMessageKey = null)
        {
            TranslationService = ServiceHost.Services.Resolve<ITranslationService>();
            // The message is translated once here; later language changes do not update it.
            ValidationMessage = TranslationService.GetString(validationMessageKey);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationRuleBase{T}"/> class.
        /// </summary>
        public ValidationRuleBase(string validationMessageWithParameter, string valueParameter)
        {
            TranslationService = ServiceHost.Services.Resolve<ITranslationService>();
            // The translated text is a format string whose {0} receives valueParameter.
            ValidationMessage = string.Format(TranslationService.GetString(validationMessageWithParameter), valueParameter);
        }

        /// <summary>
        /// Messaggio di errore nel caso in cui la validazione non sia andata
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Metodo principale di validazione.
        /// </summary>
        /// <param name="value">Valore da validare</param>
        /// <returns>True nel caso in cui la validazione sia andata a buon fine, false diversamente</returns>
        public abstract bool Check(T value);
    }
}
