/*
 * Code-behind for a case edit page built from compiled XAML, tagged by the WKView attribute with
 * the key "CaseEdit" and CaseEditViewModel.
 */
using Microsoft.Toolkit.Mvvm.Input;
using DevExpress.XamarinForms.Editors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.CommunityToolkit.ObjectModel;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("CaseEdit", typeof(CaseEditViewModel))]
    public partial class CaseEditPage : WKContentPageBase
    {
        public CaseEditPage()
        {
            // Creates the controls declared in the XAML, so named elements stay null until this
            // returns.
            InitializeComponent();
        }
    }
}
