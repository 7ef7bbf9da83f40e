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

        /// <summary>
        /// The translated text of a key, as the Translate markup extension gives it in XAML.
        /// </summary>
        public static string Translate(this string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
