/*
 * Builds WKListView's item templates in code. The accelerator template makes a centered grid whose
 * touch command binds to the list view's AcceleratorCommand, passing the item itself as the
 * parameter. The grid holds a label whose style and text color come from resources looked up by
 * key. The skeleton template returns a new SkeletonItem.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKListView : ContentView
    {
        /// <summary>
        /// Checks each parent's resources in order, so the first match wins, then checks
        /// application resources. It throws XamlParseException if the key is in neither.
        /// </summary>
        private static object FindStaticResource(string key, IEnumerable<object> parents)
        {
            foreach (var parent in parents)
            {
                if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                return applicationValue;

            throw new XamlParseException($"StaticResource not found for key {key}");
        }

        private sealed partial class AcceleratorItemTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                // root is the first WKListView among parentValues, or null if there is none.
                var root = parentValues.OfType<WKListView>().FirstOrDefault();

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                grid.SetBinding(TouchEffect.CommandProperty, new Binding("AcceleratorCommand", source: root));
                grid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

                var label = new Label();
                // The label and grid come first, so any resources on them are checked before the
                // outer parents.
                var labelParents = new object[] { label, grid }.Concat(parentValues).ToArray();
                label.Style = (Style)FindStaticResource("WkItemAcceleratorStyle", labelParents);
                label.SetBinding(Label.TextProperty, new Binding("Description"));
                // The converter maps IsSelected to the label's text color.
                label.SetBinding(Label.TextColorProperty, new Binding("IsSelected",
                    converter: (IValueConverter)FindStaticResource("SelectedColorAcceleratorConverter", labelParents)));

                grid.Children.Add(label);
                return grid;
            }
        }

        private sealed class SkeletonItemTemplateLoader
        {
            internal object[] parentValues;
            internal WKListView root;

            /// <summary>
            /// Each call returns a new SkeletonItem.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return new SkeletonItem();
            }
        }
    }
}
