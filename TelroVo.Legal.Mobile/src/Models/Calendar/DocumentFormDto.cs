/*
 * Carries a single file name and no other data.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("DocumentFormDto")]
    public class DocumentFormDto : WKModelBase
    {
        public string Filename { get; set; }
    }
}
