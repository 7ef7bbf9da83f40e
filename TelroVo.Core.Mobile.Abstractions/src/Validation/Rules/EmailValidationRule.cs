using System.Net.Mail;

namespace TelroVo.Core.Mobile.Abstractions.Validation.Rules
{
    /// <summary>
    /// Rule used to check if a string is a valid e-mail
    /// </summary>
    public class EmailValidationRule : ValidationRuleBase<string>
    {
        public EmailValidationRule() : base("General.NotValidEmail") { }

        /// <summary>
        /// Method used to check if the value passed is a valid e-mail address or not
        /// </summary>
        /// <param name="value">A value to check</param>
        /// <returns></returns>
        public override bool Check(string value)
        {
            if (string.IsNullOrEmpty(value)) return true;

            try
            {
                // MailAddress throws on text it cannot parse, so any exception means invalid;
                // empty text passes.
                new MailAddress(value);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
