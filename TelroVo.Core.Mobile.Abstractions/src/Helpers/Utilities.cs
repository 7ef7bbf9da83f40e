/*
 * Static helpers for a Xamarin.Forms app: size conversion, initials, lookups in the app's first
 * merged resource dictionary, opening links in the system browser, date parsing and minute
 * rounding, and shifts to the Europe/Rome time zone. The first resource lookup caches that
 * dictionary in a static field, so the application's resources must already be loaded. Several
 * helpers catch exceptions and return a fallback value instead of throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using Color = Xamarin.Forms.Color;


namespace TelroVo.Core.Mobile.Abstractions.Helpers
{
    public static class Utilities
    {
        /// <summary>
        /// 1024 × 1024.
        /// </summary>
        public const int MEGABYTE = 1048576;
        /// <summary>
        /// Filled on the first style or color lookup and reused afterwards, even if the merged
        /// dictionaries change later.
        /// </summary>
        static ResourceDictionary resourceDictionary;
        public static double ConvertBytesToMegabytes(long bytes)
        {
            // Float division, for example 1572864 bytes gives 1.5.
            return (bytes / 1024f) / 1024f;
        }

        /// <summary>
        /// Splits on spaces and takes the upper-cased first letter of each word, skipping words
        /// that start with a non-letter, for example "  ada  lovelace 3rd" gives "AL"; a null value
        /// throws.
        /// </summary>
        public static string GetInitials(string value) =>
            string.Concat(value
                    .Trim()
                    .Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Where(x => x.Length >= 1 && char.IsLetter(x[0]))
                    .Select(x => char.ToUpper(x[0])));

        /// <summary>
        /// Takes at most one letter from each trimmed name, for example "  ada " and null give "A";
        /// blank names add nothing, and the result can be empty.
        /// </summary>
        public static string GetInitials(string firstName, string lastName)
        {
            var initials = string.Empty;

            try
            {
                if (!string.IsNullOrWhiteSpace(firstName))
                    initials = $"{firstName.Trim()[0]}";

                if (!string.IsNullOrWhiteSpace(lastName))
                    initials = $"{initials}{lastName.Trim()[0]}";
            }
            catch (Exception)
            {
            }

            return initials.ToUpper();
        }

        public static Color GetColorFromStyleKey(string key)
        {
            if (resourceDictionary == null)
            {
                // First() throws when the application has no merged dictionaries.
                resourceDictionary = Application.Current.Resources.MergedDictionaries.First();
            }
            // A missing key throws KeyNotFoundException, and a resource of another type makes the
            // cast throw.
            return (Color)resourceDictionary[key];
        }

        public static Style GetStyleFromKey(string key)
        {
            if (resourceDictionary == null)
            {
                resourceDictionary = Application.Current.Resources.MergedDictionaries.First();
            }
            return (Style)resourceDictionary[key];
        }

        public static async Task OpenLinkToExternalBroswerAsync(string url)
        {
            var uriBrowser = url;
            // The browser opens as a form sheet with its title hidden, and both its controls and
            // toolbar take the "StatusBarColor" resource.
            var optionsBrowser = new BrowserLaunchOptions
            {
                Flags = BrowserLaunchFlags.PresentAsFormSheet,
                PreferredControlColor = GetColorFromStyleKey("StatusBarColor"),
                PreferredToolbarColor = GetColorFromStyleKey("StatusBarColor"),
                TitleMode = BrowserTitleMode.Hide
            };
            await Browser.OpenAsync(uriBrowser, optionsBrowser);
        }

        public static DateTime? ConvertStringToDateTime(string value, string dateTimeFormat)
        {
            try
            {
                // A null format provider means the current culture; any parse failure, including a
                // null value, gives null.
                return DateTime.ParseExact(value, dateTimeFormat, null);

            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DateTime? AddMinutesToDate(double? minutes)
        {
            try
            {
                // Stores a count of minutes as a time on 0001-01-01, for example 90 gives 01:30;
                // an overflow returns that base date rather than null.
                return new DateTime().AddMinutes(minutes ?? 0);

            }
            catch (Exception)
            {
                return new DateTime();
            }
        }

        public static double ConvertDatetimeTotalMinutes(DateTime? date)
        {
            try
            {
                // The inverse of AddMinutesToDate: 01:30 on 0001-01-01 gives 90, and null gives 0.
                return ((date ?? DateTime.MinValue) - DateTime.MinValue).TotalMinutes;

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Blank or null items add no text, but once the result is non-blank each later item adds a
        /// separator, so ["a", "", "b"] gives "a  b" with two spaces; a null list is caught and
        /// gives an empty string.
        /// </summary>
        public static string ConcatMoreStringWithSpace(System.Collections.Generic.List<string> list, string separetor = " ")
        {
            string result = string.Empty;
            try
            {
                foreach (var item in list)
                {
                    if (!string.IsNullOrWhiteSpace(result))
                        result += separetor;
                    if (!string.IsNullOrWhiteSpace(item))
                        result += item;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static DateTime GetDateTimeWithMinInterval(DateTime dateToChech, double addMinutes = 0, int minInterval = 5)
        {
            // Moves to the next multiple of minInterval and then adds addMinutes: 10:07 with an
            // interval of 5 gives 10:10, and 10:10 gives 10:15, so an aligned time still moves
            // forward; an interval of 0 throws DivideByZeroException.
            double minToAdd = minInterval - dateToChech.Minute % minInterval + addMinutes;
            // Seconds and milliseconds are dropped before the minutes are added; the result has
            // Unspecified kind.
            DateTime dateTime = new DateTime(dateToChech.Year, dateToChech.Month, dateToChech.Day, dateToChech.Hour, dateToChech.Minute, 0, 0);
            return dateTime.AddMinutes(minToAdd);
        }

        public static DateTime GetDateTimeNowWithMinInterval(double addMinutes = 0, int minInterval = 5)
        {
            return GetDateTimeWithMinInterval(DateTime.Now.ToLocalTime(), addMinutes, minInterval);
        }

        public static DateTime? ConverteDateTimeToKleosTimeZone(DateTime? dateToConvert)
        {
            if (!dateToConvert.HasValue)
                return null;

            // Looks the zone up by its IANA id, which throws TimeZoneNotFoundException on a system
            // that lacks it.
            TimeZoneInfo dateDeviceTimeErrorZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Rome");
            // An Unspecified date is treated as local by ToUniversalTime before it is converted to
            // Rome time.
            return TimeZoneInfo.ConvertTimeFromUtc(dateToConvert.Value.ToUniversalTime(), dateDeviceTimeErrorZone);
        }

        public static DateTime? ConverteDateTimeToLocalTimeZone(DateTime? dateToConvert)
        {
            if (!dateToConvert.HasValue)
                return null;

            TimeZoneInfo dateDeviceTimeErrorZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Rome");
            // BaseUtcOffset leaves out daylight saving, so the shift is the fixed gap between the
            // standard offsets, for example a device at UTC+0 against Rome at UTC+1 moves the date
            // back one hour.
            TimeSpan diff = TimeZoneInfo.Local.BaseUtcOffset - dateDeviceTimeErrorZone.BaseUtcOffset;
            DateTime convertedDate = dateToConvert.Value;
            // Only the hour and minute parts of the gap are applied; the date's Kind is not
            // changed.
            convertedDate = convertedDate.AddHours(diff.Hours);
            return convertedDate.AddMinutes(diff.Minutes);
        }
    }
}
