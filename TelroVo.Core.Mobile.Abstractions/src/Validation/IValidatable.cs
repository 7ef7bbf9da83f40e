/*
 * Defines a validated field with a name, validity flag, error list and error text, plus Validate
 * and ClearErrors; the generic form adds a managed list of rules for values of type T.
 */
using System.Collections.Generic;

namespace TelroVo.Core.Mobile.Abstractions.Validation
{
    public interface IValidatable
    {
        string Name { get; set; }
        bool IsValid { get; set; }
        IList<string> Errors { get; }
        string ErrorText { get; }
        bool Validate();
        void ClearErrors();
    }

    public interface IValidatable<T> : IValidatable
    {
        IList<IValidationRule<T>> ValidationRules { get; }

        void AddValidationRule(IValidationRule<T> rule);

        void RemoveValidationRule(IValidationRule<T> rule);

        /// <summary>
        /// Looks up a rule by its runtime type.
        /// </summary>
        IValidationRule<T> GetValidationRuleByType(System.Type type);
    }
}
