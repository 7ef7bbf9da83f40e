/*
 * Builds the collection control's item templates in code rather than XAML. An accelerator cell
 * shows the item's description, colours it by the item's selection state, and sends the item to
 * the owning control's command when touched. A second loader produces skeleton placeholder items.
 */
using System.Linq;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKDevExpressCollectionView : ContentView
    {
        #region DataTemplate
        private sealed partial class AcceleratorTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                // The first collection view among the parent values becomes the source of the
                // touch command binding; if there is none, owner is null.
                var owner = parentValues.OfType<WKDevExpressCollectionView>().FirstOrDefault();

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                grid.SetBinding(TouchEffect.CommandProperty, new Binding("AcceleratorCommand", source: owner));
                // Binding to "." passes the whole item, which is the cell's binding context, as
                // the command parameter.
                grid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

                var label = new Label
                {
                    Style = (Style)FindResource("WkItemAcceleratorStyle")
                };
                label.SetBinding(Label.TextProperty, new Binding("Description"));
                label.SetBinding(Label.TextColorProperty,
                                 new Binding("IsSelected", converter: (IValueConverter)FindResource("SelectedColorAcceleratorConverter")));

                grid.Children.Add(label);
                return grid;
            }

            /// <summary>
            /// Returns the resource from the first visual element in parentValues whose resources
            /// contain the key, and falls back to the application resources otherwise.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var value in parentValues)
                {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                    {
                        return resource;
                    }
                }

                return Application.Current.Resources[key];
            }
        }

        private sealed class SkeletonTemplateLoader
        {
            internal object[] parentValues;
            internal WKDevExpressCollectionView root;

            /// <summary>
            /// Creates a new SkeletonItem on each call and uses neither parentValues nor root.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return new SkeletonItem();
            }
        }
        #endregion
    }
}
