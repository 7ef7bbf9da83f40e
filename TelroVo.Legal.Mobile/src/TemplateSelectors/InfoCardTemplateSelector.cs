/*
 * Gives ContactViewData entries of type MobilePhone the InfoTwoActionItemTemplate. Every other
 * contact type, any other item and null get InfoItemTemplate, so the selector never throws and
 * returns null only when a template property is unset.
 */
namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    using System;
    using Xamarin.Forms;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.Identities;

    public class InfoCardTemplateSelector : DataTemplateSelector
    {
        public DataTemplate InfoItemTemplate { get; set; }
        public DataTemplate InfoTwoActionItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ContactViewData info)
            {
                return info.Type == ContactType.MobilePhone ? InfoTwoActionItemTemplate : InfoItemTemplate;
            }

            return InfoItemTemplate;
        }
    }
}
