 /*
  * Tracks a calendar note's change: unchanged (0), created, edited or deleted.
  */
 namespace  TelroVo.Legal.Mobile.Models.Calendar
{
    public enum CalendarNoteState
    {
        Unchanged = 0,
        Created = 1,
        Edited = 2,
        Deleted = 3
    }
}
