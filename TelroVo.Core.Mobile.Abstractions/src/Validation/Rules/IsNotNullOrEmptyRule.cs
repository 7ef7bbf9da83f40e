/*
 * Required-field rule that works on any value type.
 */
using System;

namespace TelroVo.Core.Mobile.Abstractions.Validation.Rules
{
    public class IsNotNullOrEmptyRule<T> : ValidationRuleBase<T>
    {
        public IsNotNullOrEmptyRule() :
        base("General.MandatoryField")
        { }

        public override bool Check(T value)
        {
            if (value == null)
                return false;

            // Values are judged by their string form, e.g. "  " fails and 0 passes as "0".
            return !string.IsNullOrWhiteSpace(Convert.ToString(value));
        }
    }
}
