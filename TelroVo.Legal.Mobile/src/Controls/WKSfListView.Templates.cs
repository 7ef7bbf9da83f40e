/*
 * Builds item views in code for the list control: an accelerator cell whose tap runs the command
 * found on the element named "wksflistview", and a skeleton placeholder item. The accelerator's
 * style and color converter are found by key, searching up the element tree first and then the
 * application's resources.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKSfListView : ContentView
    {
        private object LoadAcceleratorTemplate()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The command comes from the named element rather than from the item's binding
            // context, which holds the item itself.
            grid.SetBinding(TouchEffect.CommandProperty, new Binding("AcceleratorCommand", source: this.FindByName("wksflistview")));
            // "." passes the whole bound item as the command parameter.
            grid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

            var label = new Label
            {
                Style = FindStaticResource("WkItemAcceleratorStyle") as Style
            };
            label.SetBinding(Label.TextProperty, new Binding("Description"));
            // Text color follows IsSelected through the converter looked up by key.
            label.SetBinding(Label.TextColorProperty, new Binding("IsSelected", converter: FindStaticResource("SelectedColorAcceleratorConverter") as IValueConverter));

            grid.Children.Add(label);
            return grid;
        }

        private object LoadSkeletonTemplate()
        {
            return new SkeletonItem();
        }

        private object FindStaticResource(string key)
        {
            // The nearest ancestor wins, so a key defined on this view shadows the same key
            // defined higher up.
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element is VisualElement visualElement
                    && visualElement.Resources != null
                    && visualElement.Resources.TryGetValue(key, out object value))
                {
                    return value;
                }
            }

            if (Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(key, out object appValue))
            {
                return appValue;
            }

            // Callers cast with "as", so a missing key yields a null Style or converter instead of
            // an exception.
            return null;
        }
    }
}
