/*
 * Builds in code the visual tree for one tab in the case overview page's tab strip: a two-row grid
 * with a title label above a thin colored bar, bound to the tab item's data. The parentValues
 * array holds the enclosing objects, and FindByName and FindResource search it to reach the page
 * root element and a padding converter. So parentValues must be set before LoadDataTemplate runs,
 * or the foreach over it throws. Tapping the grid runs the page's tab-change command with the
 * item's Id.
 */
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        private sealed partial class TabItemTemplate
        {
            /// <summary>
            /// Enclosing objects that the two lookups search in array order.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                object pageRoot = FindByName("PageRoot");

                Grid grid = new Grid();
                // The IsLast flag goes through a converter to set the padding. If the resource is
                // missing or not an IValueConverter, the cast yields null and IsLast is bound
                // without conversion.
                grid.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("IsLast", converter: FindResource("CaseOverviewItemTabPaddingConverter") as IValueConverter));
                // Uses pageRoot as the source, so the command comes from the page's BindingContext
                // rather than from the tab item.
                grid.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.ChangeSelectedTabCommand", source: pageRoot));
                grid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("Id"));
                grid.HeightRequest = 56.0;
                // With the fixed height of 56, the "*" row takes whatever height the Auto row,
                // which holds the bar, leaves.
                grid.RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,Auto");
                // The first binding's path "." returns its literal source string, and the second
                // appends the Id read from the page root element.
                grid.SetBinding(Element.AutomationIdProperty, new MultiBinding
                {
                    StringFormat = "{0}{1}",
                    Bindings =
                    {
                        new Binding(".", source: "CaseOverviewPage_Toolbar_Tab"),
                        new Binding("Id", source: pageRoot)
                    }
                });

                Label label = new Label
                {
                    Margin = new Thickness(0.0, 16.0, 0.0, 0.0),
                    FontSize = 14.0,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(label, 0);
                label.SetBinding(Label.FontFamilyProperty, new Binding("FontTitle"));
                label.SetBinding(Label.TextProperty, new Binding("Name"));
                label.SetBinding(Label.TextColorProperty, new Binding("ColorTitle"));
                grid.Children.Add(label);

                StackLayout stackLayout = new StackLayout
                {
                    HeightRequest = Device.RuntimePlatform == Device.Android ? 2.0 : Device.RuntimePlatform == Device.iOS ? 3.0 : 0.0
                };
                Grid.SetRow(stackLayout, 1);
                stackLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor"));
                grid.Children.Add(stackLayout);
                return grid;
            }

            private object FindByName(string name)
            {
                // The first name scope that resolves the name wins, and later entries are not
                // searched.
                foreach (object value in parentValues)
                {
                    if (value is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope)
                    {
                        object found = scope.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
                return null;
            }

            private object FindResource(string key)
            {
                foreach (object value in parentValues)
                {
                    // Checks only each element's own dictionary, then falls back to
                    // application-level resources, and returns null if neither has the key.
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object resource))
                    {
                        return resource;
                    }
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appResource))
                {
                    return appResource;
                }
                return null;
            }
        }
    }
}
