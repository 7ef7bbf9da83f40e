namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// Linked_Task is 7, after Predefined_Legal_Deadline. Appending new members keeps earlier
    /// values unchanged.
    /// </summary>
    public enum ActivityTypeIcon
    {
        Event1,
        Event2,
        Task1,
        Task2,
        Task3,
        Deadline,
        Predefined_Legal_Deadline
       ,Linked_Task,
        // The kinds the app's appointment icon converters name.
        Genericl,
        Hearing,
        Visit,
        TimeOff,
        Holiday
    }
}
