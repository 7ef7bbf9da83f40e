/*
 * Builds the item templates for two bindable layouts: tappable accelerator entries and skeleton
 * placeholders. CreateTemplates keeps each template in a property and attaches it to its layout.
 * The skeleton layout gets a fixed source, so it shows placeholders without data.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKSearchListView : ContentView
    {
        /// <summary>
        /// The accelerator entry and the skeleton placeholder templates of the list.
        /// </summary>
        private void CreateTemplates()
        {
            LoadDataTemplate = new DataTemplate(() =>
            {
                var grid = new Grid() 
                {
                    HorizontalOptions = LayoutOptions.Center, 
                    VerticalOptions = LayoutOptions.Center
                };
                // The command is bound to the control, not the item, so every entry runs the same
                // AcceleratorCommand, and "." passes the tapped item as parameter.
                grid.SetBinding(TouchEffect.CommandProperty, new Binding("AcceleratorCommand", source: wksearchlistview));
                grid.SetBinding(TouchEffect.CommandParameterProperty, ".");
                var label = new Label() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Style = Resources["WkItemAcceleratorStyle"] as Style };
                label.SetBinding(Label.TextProperty, "Description");
                // The converter maps the item's IsSelected to the text colour.
                label.SetBinding(Label.TextColorProperty, "IsSelected", converter: Resources["SelectedColorAcceleratorConverter"] as IValueConverter);
                grid.Children.Add(label);
                
                return grid;
            });
            DataTemplateWithImage = new DataTemplate(() => { 
                // These placeholders carry no item data.
                var skeletonItem = new SkeletonItem();
               return skeletonItem;
            });
            BindableLayout.SetItemTemplate(AcceleratorList, LoadDataTemplate);
            BindableLayout.SetItemTemplate(SkeletonGrid, DataTemplateWithImage);
            // Range(0, 10) yields 0 through 9, so exactly ten placeholders appear; only the count
            // matters.
            BindableLayout.SetItemsSource(SkeletonGrid, System.Linq.Enumerable.Range(0, 10));
        }

        DataTemplate LoadDataTemplate { get; set; }
        DataTemplate DataTemplateWithImage { get; set; }
     
    }
}
