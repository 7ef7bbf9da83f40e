/*
 * Supplies the page's list item templates: two spacers and a search-anywhere item that is shown
 * only when the binding context's OnlyFolders flag is false. Each property builds a new
 * DataTemplate every time it is read.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class FolderAndDocumentSelectorPage : WKContentPageBase
    {
        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();            
        }

        /// <summary>
        /// Takes up a slot in the list without adding visible space.
        /// </summary>
        internal DataTemplate ZeroHeightSpacerTemplate => new DataTemplate(() => new StackLayout
        {
            HeightRequest = 0d
        });

        /// <summary>
        /// Adds 8 units of vertical gap between list sections.
        /// </summary>
        internal DataTemplate SpacerTemplate => new DataTemplate(() => new StackLayout
        {
            HeightRequest = 8d
        });

        internal DataTemplate SearchAnywhereItemTemplate => new DataTemplate(() =>
        {
            var item = new SearchAnywhereBigItem();
            // The binding sources the page and walks BindingContext.OnlyFolders, so it follows
            // context changes; the negation converter makes OnlyFolders true hide the item.
            item.SetBinding(VisualElement.IsVisibleProperty, new Binding
            {
                Source = this,
                Path = "BindingContext.OnlyFolders",
                Converter = FindResource("BooleanNegationConverter") as IValueConverter
            });
            // Fixed at false for this item and not bound.
            item.SetValue(SearchAnywhereBigItem.IsVisibleGlobalSearchProperty, false);
            return item;
        });

        
    }
}
