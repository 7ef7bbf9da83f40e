/*
 * Four time ranges: None at 0, then Yesterday, Week and Month.
 */
namespace TelroVo.Legal.Mobile.Models.Appointments
{
    public enum WKSearchAppointments_NotFullfilledHearingFilterTaskstring
    {
        None = 0,
        Yesterday = 1,
        Week = 2,
        Month = 3
    }
}
