namespace TelroVo.Legal.Mobile.Models.Calendar
{
    /// <summary>
    /// Numbers match TaskCategory.
    /// </summary>
    public enum WKCalendarCategory
    {
        Appointment = 1,
        Hearing = 2,
        Task = 3,
        Deadline = 4,
        // Linked task of a task or deadline
        LKD = 5
    }
}
