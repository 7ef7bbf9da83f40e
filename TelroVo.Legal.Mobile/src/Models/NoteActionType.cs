/*
 * Actions on a note: Edit is 0, Delete is 1.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum NoteActionType
    {
        Edit,
        Delete
    }
}
