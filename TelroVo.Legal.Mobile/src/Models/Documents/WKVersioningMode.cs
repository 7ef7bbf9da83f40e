/*
 * Document versioning setting: off, per request, or for every document.
 */
namespace TelroVo.Legal.Mobile.Models.Documents
{
    public enum WKVersioningMode
    {
        Disabled  = 0,
        OnDemand  = 1,
        ForAllDocs = 2
    }
}
