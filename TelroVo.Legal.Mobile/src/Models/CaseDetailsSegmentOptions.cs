namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// The tab a case opens on: its overview, or the linked cases of its details.
    /// </summary>
    public enum CaseDetailsSegmentOptions
    {
        Overview = 0,
        SubCases = 1
    }
}
