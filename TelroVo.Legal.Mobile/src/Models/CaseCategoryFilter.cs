namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// The segments of the case list: every case or only the open ones; the number is the index
    /// of the segment.
    /// </summary>
    public enum CaseCategoryFilter
    {
        All = 0,
        Open = 1
    }
}
