/*
 * How billed time is given: as a decimal (0) or through a time picker (1).
 */
namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    public enum BillingTimeFormatEnum
    {
        Decimal = 0,
        TimePicker = 1
    }
}
