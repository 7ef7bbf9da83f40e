/*
 * Search categories; Cases is 1 and the rest count up, ending at IdentitiesSuggestion = 8.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum GlobalSearchCategory
    {
        Cases = 1,
        Identities,
        Documents,
        Calendar,
        TasksAndDeadlines,
        Timesheets,
        CasesSuggestion,
        IdentitiesSuggestion
    }
}
