using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;

using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class DocumentPropertiesFormPage : WKContentPageBase
    {
        /// <summary>
        /// InitializeComponent builds the layout from the build-time compiled XAML; without it the
        /// page stays empty and the PageRoot field is never set.
        /// </summary>
    }
}
