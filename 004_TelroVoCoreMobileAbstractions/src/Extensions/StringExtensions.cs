using System;

namespace TelroVo.Core.Mobile.Abstractions.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Upper-cases only the first character with the current culture; null, empty or blank
        /// input is returned unchanged.
        /// </summary>
        public static string FirstCharToUpper(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return str;

            return str[0].ToString().ToUpper() + str.Substring(1, str.Length - 1);
        }
    }
}
