using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Extensions;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.Views.Base;
using Syncfusion.Expander.XForms;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.Enums;
using TelroVo.Legal.Mobile.ViewModels;
using Microsoft.Toolkit.Mvvm.ComponentModel;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseSelector", typeof(CaseSelectorViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseSelectorPage : BaseSearchPage
    {
    }
}
