/*
 * Names the schedule views: one, three or five days, or an agenda.
 */
namespace TelroVo.Legal.Mobile.Models.Appointments
{
    public enum ScheduleViewType
    {
        OneDay = 0,
        ThreeDay = 1,
        FiveDay = 2,
        Agenda = 3
    }
}
