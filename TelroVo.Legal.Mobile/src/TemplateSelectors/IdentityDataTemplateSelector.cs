/*
 * Selects a template by runtime type: Identity items get IdentityItemTemplate and IdentityGroup
 * items get IdentityGroupItemTemplate. Identity is tested first, so it wins for any item that
 * matches both checks. Anything else, including null, throws NotSupportedException.
 */
namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    using System;
    using Xamarin.Forms;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.Identities;

    public class IdentityDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate IdentityItemTemplate { get; set; }
        public DataTemplate IdentityGroupItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is Identity) return this.IdentityItemTemplate;

            if (item is IdentityGroup) return this.IdentityGroupItemTemplate;

            throw new NotSupportedException();
        }
    }
}
