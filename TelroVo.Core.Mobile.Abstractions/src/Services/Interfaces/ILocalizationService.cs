/*
 * Exposes the current country and CultureInfo, with SetLocale overloads taking no arguments or an
 * explicit country and culture.
 */
using System.Globalization;

namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces
{
    public interface ILocalizationService
    {
        string Country { get; }
        CultureInfo CurrentCultureInfo { get; }
        void SetLocale();
        void SetLocale(string country, string culture);
    }
}
