/*
 * Reminder lead times from none up to one week, numbered 0 to 13 in declared order, each with its
 * own Display key. The enum holds no durations; turning a member into a time span is left to the
 * code that reads it.
 */
using System.ComponentModel.DataAnnotations;

namespace TelroVo.Legal.Mobile.Models
{
    public enum ReminderSpanOption
    {
        [Display(Name = "General.Reminder.NoReminder")]
        NoReminder,
        /// <summary>
        /// Min0 (1) is distinct from NoReminder (0); the number is a position, not a count of
        /// minutes, so Mins5 is 2.
        /// </summary>
        [Display(Name = "General.Reminder.Min0")]
        Min0,
        [Display(Name = "General.Reminder.Mins5")]
        Mins5,
        [Display(Name = "General.Reminder.Mins10")]
        Mins10,
        [Display(Name = "General.Reminder.Mins15")]
        Mins15,
        [Display(Name = "General.Reminder.Mins30")]
        Mins30,
        [Display(Name = "General.Reminder.Mins45")]
        Mins45,
        [Display(Name = "General.Reminder.Hour1")]
        Hour1,
        [Display(Name = "General.Reminder.Hours2")]
        Hours2,
        [Display(Name = "General.Reminder.Hours5")]
        Hours5,
        [Display(Name = "General.Reminder.Hours15")]
        Hours15,
        [Display(Name = "General.Reminder.Day1")]
        Day1,
        [Display(Name = "General.Reminder.Days2")]
        Days2,
        [Display(Name = "General.Reminder.Week1")]
        Week1
    }
}
