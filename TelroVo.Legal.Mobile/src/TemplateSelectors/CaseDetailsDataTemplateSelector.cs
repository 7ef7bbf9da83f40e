/*
 * Maps a CaseDetailsItemTabView to its tab template by Id: Details gives CaseDetailsItemTemplate
 * and SubCases gives CaseSubCaseItemTemplate. Any other item type, a null item or any other Id
 * throws NotSupportedException, so a list using this selector must hold only these two kinds of
 * tab.
 */
namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    using System;
    using Xamarin.Forms;
    using TelroVo.Legal.Mobile.Models.TabViewModel;

    public class CaseDetailsDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CaseDetailsItemTemplate { get; set; }
        public DataTemplate CaseSubCaseItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var eventItem = item as CaseDetailsItemTabView;

            if (eventItem == null) throw new NotSupportedException();

            return eventItem.Id switch
            {
                CaseDetailsItemTabView.CaseDetailsItemType.Details => CaseDetailsItemTemplate,
                CaseDetailsItemTabView.CaseDetailsItemType.SubCases => CaseSubCaseItemTemplate,
                var _ => throw new NotSupportedException(),
            };
        }
    }
}
