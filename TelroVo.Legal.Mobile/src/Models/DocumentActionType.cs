/*
 * Document actions; values run 0 to 10 in declared order, so reordering changes them.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum DocumentActionType
    {
        AddCamera,
        AddImport,
        AddImportGallery,
        Preview,
        Properties,
        Share,
        NewFollowUp,
        EditFollowUp,
        DeleteFollowUp,
        SetAsCompletedFollowUp,
        OpenCase
    }
}
