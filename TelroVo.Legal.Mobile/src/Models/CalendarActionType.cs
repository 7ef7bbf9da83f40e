/*
 * Lists the two calendar actions: adding an appointment or a hearing.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum CalendarActionType
    {
        AddAppointment,
        AddHearing
    }
}
