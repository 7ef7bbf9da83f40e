using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Syncfusion.ListView.XForms;
using TelroVo.Core.Mobile.Abstractions.Controls;
using Xamarin.Essentials;
using TelroVo.Legal.Mobile.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Legal.Mobile.Constants;
using TelroVo.Legal.Mobile.Utils;
using TinyHelpers.Extensions;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("ToDos", typeof(ToDosViewModel))]
    public partial class ToDosPage : WKContentPageBase
    {
        public ToDosPage()
        {
            // Builds the controls declared in the page's XAML, so it must run before any code that
            // uses them.
            InitializeComponent();
        }
    }
}
