/*
 * Validation rule whose pass/fail logic is supplied as a delegate.
 */
using System;

namespace TelroVo.Core.Mobile.Abstractions.Validation.Rules
{
    /// <summary>
    /// Rule used to create a generic validation rule
    /// </summary>
    public class GenericValidationRule<T> : ValidationRuleBase<T>
    {
        private Func<T, bool> check;

        /// <summary>
        /// validationMessage is passed to the base class, which treats it as a translation key.
        /// </summary>
        public GenericValidationRule(Func<T, bool> checkDelegate, string validationMessage = null)
            : base(validationMessage)
        {
            check = checkDelegate;
        }

        public override bool Check(T value)
        {
            // A null delegate makes every value pass.
            return check == null || check(value);
        }
    }
}
