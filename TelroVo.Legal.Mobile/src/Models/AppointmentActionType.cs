/*
 * Actions on an appointment, with the values 0, 1 and 2.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum AppointmentActionType
    {
        Edit,
        OpenCase,
        Delete
    }
}
