using Syncfusion.SfCalendar.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Core.Mobile.Abstractions.Views.Behavior;
using TelroVo.Legal.Mobile.ViewModels.Base;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("ToDos", typeof(ToDosViewModel))]
    public partial class ToDosPage : WKContentPageBase
    {
    }
}
