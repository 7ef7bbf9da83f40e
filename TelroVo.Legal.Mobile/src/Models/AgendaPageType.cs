namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// Which window of the agenda to load: around today, around a chosen date, or the 30 days
    /// before or after what is loaded.
    /// </summary>
    public enum AgendaPageType
    {
        Today,
        SelectedDate,
        Previous,
        Next
    }
}
