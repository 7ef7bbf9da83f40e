using Android.App;
using EvviRa.UI;

namespace Kleos.Mobile.Droid
{
    /// <summary>
    /// The viewer activity that PlatformService.OpenPdfAsync starts on a document.
    /// </summary>
    [Activity]
    public class CustomPDFActivity : PdfActivity
    {
    }
}
