/*
 * Loads the case selector page from its XAML, then passes the style found under
 * CaseSelectorItemStyle and the Italian item template name to ReplaceStyle.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Legal.Mobile.IT.Models;

namespace TelroVo.Legal.Mobile.IT.Views
{
    /// <summary>
    /// Page displaying an list of cases
    /// </summary>
    [WKView("CaseSelector")]
    public partial class CaseSelectorPage
    {
        public CaseSelectorPage()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so the content declared in XAML exists before
            // ReplaceStyle is called.
            ReplaceStyle(StyleService.For("CaseSelectorItemStyle"), "ItalianCaseSelectorItemTemplate");
        }
    }
}
