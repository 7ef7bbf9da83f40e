/*
 * Builds the task form page at runtime by loading its XAML markup into the page and then binding
 * each named element (owner and case pickers, type, subject, due date and fulfilment date) to the
 * page's fields so code can reach them.
 */
namespace TelroVo.Legal.Mobile.Views {
    using System.Diagnostics.CodeAnalysis;
    using Xamarin.Forms.Xaml;    
    
    
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/TaskFormPage.xaml")]
    public partial class TaskFormPage : TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase {
        
        private void __InitComponentRuntime() {
            // Must run first: loading the markup creates the elements and registers their names,
            // so the lookups below would find nothing before it.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(TaskFormPage));
            // Each lookup resolves an x:Name from the loaded markup and casts it to the expected
            // control type.
            PageRoot = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase>(this, "PageRoot");
            OwnerComboBoxSelection = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Legal.Mobile.Controls.OfficeMemberComboBox>(this, "OwnerComboBoxSelection");
            CaseComboBoxSelection = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Legal.Mobile.Controls.CaseComboBox>(this, "CaseComboBoxSelection");
            SelectedType = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Core.Mobile.Abstractions.Controls.Forms.FormItemComboBoxEdit>(this, "SelectedType");
            Subject = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Core.Mobile.Abstractions.Controls.Forms.FormItemTextEdit>(this, "Subject");
            DueDate = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Core.Mobile.Abstractions.Controls.Forms.FormItemDateEdit>(this, "DueDate");
            FulfilmentDateFormItemDateEdit = Xamarin.Forms.NameScopeExtensions.FindByName<TelroVo.Core.Mobile.Abstractions.Controls.Forms.FormItemDateEdit>(this, "FulfilmentDateFormItemDateEdit");
        }
    }
}
