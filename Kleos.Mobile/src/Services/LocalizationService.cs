/*
 * Holds the app's current country and culture and applies the culture to the calling thread's
 * formatting and UI culture. The parameterless SetLocale re-applies the stored values. Before the
 * two-argument overload has run, Country is still null.
 */
using System.Resources;
using Kleos.Mobile.Resources;
using Microsoft.Extensions.DependencyInjection;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using System.Globalization;
using System.Threading;

namespace Kleos.Mobile.Services
{
    public class LocalizationService : ILocalizationService
    {
        private CultureInfo currentCultureInfo;

        public string Country { get; private set; }


        public CultureInfo CurrentCultureInfo
        {
            // Before any SetLocale call this reports the thread's own culture instead of null.
            get => currentCultureInfo ?? Thread.CurrentThread.CurrentCulture;
        }

        public void SetLocale()
        {
            SetLocale(Country, CurrentCultureInfo.Name);
        }

        public void SetLocale(string country, string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            Country = country;
            currentCultureInfo = ci;
        }
    }
}
