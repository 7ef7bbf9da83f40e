/*
 * Chooses the row template for a FolderAndDocument entry. IsDocument false gives PathItemTemplate
 * and true gives DocumentItemTemplate. Any other item, including null, throws
 * NotSupportedException.
 */
using System;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;


namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    public class FolderAndDocumentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PathItemTemplate { get; set; }
        public DataTemplate DocumentItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var eventItem = item as FolderAndDocument;

            if (eventItem != null)
                return !eventItem.IsDocument ? this.PathItemTemplate : this.DocumentItemTemplate;

            throw new NotSupportedException();
        }
    }
}
