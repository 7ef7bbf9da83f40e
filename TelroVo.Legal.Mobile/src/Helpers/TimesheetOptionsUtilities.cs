/*
 * Reads timesheet settings by key from a collection of OptionDto records.
 * GetStringOptionValueKeyDefault finds the option and picks its text. The typed readers call it
 * with one of the key constants, convert the text to a date, an enum or a bool, and catch any
 * exception. On failure they return a fixed default: null, Decimal or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Legal.Mobile.Models.Timesheets;

namespace TelroVo.Legal.Mobile.Helpers
{
    public static class TimesheetOptionsUtilities
    {
        public const string DefaultClosingDateActivity = "KeyDefaultClosingDateActivity";
        public const string DefaultClosingDateActivityFormat = "ddMMyyyy";
        public const string DefaultTimeFormat = "KeyTimeFormat";
        public const string DefaultEnableClosingDateActivity = "KeyEnableClosingDateActivity";
        public const string DefaultBlockCreationTimesheetOnArchivedCasesEnabled = "KeyBlockCreationTimesheetOnArchivedCasesEnabled";


        /// <summary>
        /// Returns null for a null or empty collection; with duplicate keys the first match wins,
        /// compared ordinally and case-sensitively.
        /// </summary>
        public static OptionDto GetOptionValueFromKey(string key, IEnumerable<OptionDto> timesheetOptions)
        {
            if (timesheetOptions != null && timesheetOptions.Any())
            {
                return timesheetOptions.FirstOrDefault(it => it.Key == key);
            }

            return null;
        }

        /// <summary>
        /// Example: with ownerId 7, an OptionValues entry for identity 7 holding "A" beats
        /// option.Value "B"; if that entry is blank, "B" is returned. Without ownerId only
        /// option.Value counts; blank or missing gives null.
        /// </summary>
        public static string GetStringOptionValueKeyDefault(string key, IEnumerable<OptionDto> timesheetOptions, long? ownerId = null)
        {
            try
            {
                var option = GetOptionValueFromKey(key, timesheetOptions);
                if (option != null)
                {
                    if (ownerId != null && option.OptionValues != null && option.OptionValues.Any())
                    {
                        var optionValueForOwner = option.OptionValues.FirstOrDefault(it =>
                            it.IdentityId == ownerId && !string.IsNullOrWhiteSpace(it.Value));

                        if (optionValueForOwner != null)
                        {

                            return optionValueForOwner.Value;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(option.Value))
                    {
                        return option.Value;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Passes the owner id through, so a per-owner closing date takes precedence over the
        /// shared one.
        /// </summary>
        public static DateTime? GetClosingDateActivity(IEnumerable<OptionDto> timesheetOptions, long ownerId)
        {
            return GetDateTimeValueOptionKeyDefaultClosingDateActivity(timesheetOptions, ownerId);
        }

        public static DateTime? GetDateTimeValueOptionKeyDefaultClosingDateActivity(
            IEnumerable<OptionDto> timesheetOptions, long ownerId)
        {
            try
            {
                var dateString = GetStringOptionValueKeyDefault(DefaultClosingDateActivity, timesheetOptions, ownerId);

                if (!string.IsNullOrWhiteSpace(dateString))
                {
                    // The text is parsed with the "ddMMyyyy" pattern; any exception from the
                    // conversion is caught and yields null.
                    return Utilities.ConvertStringToDateTime(dateString, DefaultClosingDateActivityFormat);
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        public static BillingTimeFormatEnum GetEnumValueOptionKeyDefaultTimeFormat(IEnumerable<OptionDto> timesheetOptions)
        {
            try
            {
                var enumString = GetStringOptionValueKeyDefault(DefaultTimeFormat, timesheetOptions);

                if (!string.IsNullOrWhiteSpace(enumString))
                {
                    // The cast does not check the enum's defined members, so any integer comes
                    // back as that raw value; non-numeric text makes int.Parse throw, giving
                    // Decimal.
                    return (BillingTimeFormatEnum)int.Parse(enumString);
                }
            }
            catch
            {
                // ignored
            }

            return BillingTimeFormatEnum.Decimal;
        }

        /// <summary>
        /// Passes no owner id, so only the option's shared value is read; the result is a bool
        /// flag.
        /// </summary>
        public static bool GetDateTimeValueOptionKeyDefaultEnableClosingDateActivity(
            IEnumerable<OptionDto> timesheetOptions)
        {
            try
            {
                var enableClosingDate = GetStringOptionValueKeyDefault(DefaultEnableClosingDateActivity, timesheetOptions);

                if (!string.IsNullOrWhiteSpace(enableClosingDate))
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case with
                    // surrounding whitespace; text such as "1" throws FormatException, so the
                    // method returns false.
                    return Convert.ToBoolean(enableClosingDate);
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool GetDateTimeValueOptionKeyDefaultBlockCreationTimesheetOnArchivedCasesEnabled(
            IEnumerable<OptionDto> timesheetOptions)
        {
            try
            {
                var blockCreation = GetStringOptionValueKeyDefault(DefaultBlockCreationTimesheetOnArchivedCasesEnabled, timesheetOptions);

                if (!string.IsNullOrWhiteSpace(blockCreation))
                {
                    // Parsed as in the enable flag above: missing or unparseable text means
                    // creation is not blocked.
                    return Convert.ToBoolean(blockCreation);
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }
    }
}
