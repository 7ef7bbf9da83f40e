/*
 * Builds, in code, a header template: a root grid holding a thin spacer and a two-row grid with a
 * search-anywhere item above a collection header. Both children bind to the page root's binding
 * context and share one name scope. Each private helper wraps one markup extension and hands it a
 * service provider built by CreateServiceProvider. That provider exposes the target property, the
 * name scope, the parent chain listed innermost first, and a source position.
 * CreatePageRootBinding uses the other helpers to resolve its source and converter before it
 * produces the final binding.
 */
using System;
using System.Reflection;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CalendarPage : WKContentPageBase
    {
        private sealed partial class ag
        {
            internal object LoadDataTemplate()
            {
                var rootGrid = new Grid();
                // Every helper call below receives this one scope, so each extension built for
                // this template resolves names against the same scope that is attached to the
                // root.
                var nameScope = new NameScope();
                NameScope.SetNameScope(rootGrid, nameScope);

                // rootGrid defines no rows or columns, so this one-unit-high spacer and
                // contentGrid are both placed in its single cell.
                var spacer = new StackLayout { HeightRequest = 1d };
                rootGrid.Children.Add(spacer);

                var contentGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    RowSpacing = 0d
                };

                var searchAnywhereItem = new SearchAnywhereItem();
                // Parents are passed innermost first (item, contentGrid, rootGrid). Translate
                // returns object, so its result is cast to string for Title.
                searchAnywhereItem.Title = (string)Translate("General.Search.SearchAnywhere", SearchAnywhereItem.TitleProperty, nameScope, 695, 49,
                    searchAnywhereItem, contentGrid, rootGrid);
                Grid.SetRow(searchAnywhereItem, 0);
                // The item and the header both bind IsVisible to the same count path with the same
                // converter key, so they are shown or hidden together.
                searchAnywhereItem.SetBinding(VisualElement.IsVisibleProperty,
                    CreatePageRootBinding("BindingContext.AppointmentsTotalCount", "GreaterThanZeroConverter", nameScope, 697, 49,
                        searchAnywhereItem, contentGrid, rootGrid));
                // A null converter key makes CreatePageRootBinding skip the converter, so the
                // command passes through unchanged.
                searchAnywhereItem.SetBinding(SearchAnywhereItem.OpenGlobalSearchCommandProperty,
                    CreatePageRootBinding("BindingContext.OpenGlobalSearchCommand", null, nameScope, 698, 49,
                        searchAnywhereItem, contentGrid, rootGrid));
                searchAnywhereItem.Subtitle = (string)Translate("General.Search.DidntFindWhatYouWereLookingFor", SearchAnywhereItem.SubtitleProperty, nameScope, 699, 49,
                    searchAnywhereItem, contentGrid, rootGrid);
                contentGrid.Children.Add(searchAnywhereItem);

                var header = new CollectionViewHeader();
                Grid.SetRow(header, 1);
                header.SetBinding(VisualElement.IsVisibleProperty,
                    CreatePageRootBinding("BindingContext.AppointmentsTotalCount", "GreaterThanZeroConverter", nameScope, 703, 49,
                        header, contentGrid, rootGrid));
                // The filter button is fixed off by a plain value, not a binding.
                header.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
                // The first label's text comes from the same count, this time through the
                // converter stored under the count-to-string key.
                header.SetBinding(CollectionViewHeader.LabelFirstProperty,
                    CreatePageRootBinding("BindingContext.AppointmentsTotalCount", "CountToStringConverter", nameScope, 705, 49,
                        header, contentGrid, rootGrid));
                header.SetValue(CollectionViewHeader.LabelFirstStyleProperty,
                    ProvideStaticResource("WkItemCaseOverviewRegular14GrayStyle", CollectionViewHeader.LabelFirstStyleProperty, nameScope, 706, 49,
                        header, contentGrid, rootGrid));
                contentGrid.Children.Add(header);

                rootGrid.Children.Add(contentGrid);
                return rootGrid;
            }

            /// <summary>
            /// The returned value is whatever the translate extension yields for this key, resolved
            /// against the given target and parents.
            /// </summary>
            private object Translate(string text, object targetProperty, INameScope nameScope, int line, int column, params object[] parents)
            {
                var translate = new TranslateExtension();
                translate.Text = text;
                return ((IMarkupExtension)translate).ProvideValue(CreateServiceProvider(targetProperty, nameScope, line, column, parents));
            }

            private object ProvideStaticResource(string key, object targetProperty, INameScope nameScope, int line, int column, params object[] parents)
            {
                var staticResource = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)staticResource).ProvideValue(CreateServiceProvider(targetProperty, nameScope, line, column, parents));
            }

            /// <summary>
            /// The binding extension is put at the front of the parent chain. The reference and
            /// static-resource extensions it hosts then see the binding as their immediate parent,
            /// with the visual elements behind it.
            /// </summary>
            private BindingBase CreatePageRootBinding(string path, string converterKey, INameScope nameScope, int line, int column, params object[] parents)
            {
                var binding = new BindingExtension();
                var bindingParents = new object[parents.Length + 1];
                bindingParents[0] = binding;
                Array.Copy(parents, 0, bindingParents, 1, parents.Length);

                // The source is the element the reference extension finds under the name PageRoot,
                // so paths start with BindingContext.
                var pageRoot = new ReferenceExtension { Name = "PageRoot" };
                binding.Source = ((IMarkupExtension)pageRoot).ProvideValue(
                    CreateServiceProvider(typeof(BindingExtension).GetRuntimeProperty("Source"), nameScope, line, column, bindingParents));

                if (converterKey != null)
                {
                    binding.Converter = (IValueConverter)ProvideStaticResource(converterKey,
                        typeof(BindingExtension).GetRuntimeProperty("Converter"), nameScope, line, column, bindingParents);
                }

                // After the source and any converter are set, the path is assigned and the binding
                // is produced with no service provider.
                binding.Path = path;
                return ((IMarkupExtension<BindingBase>)binding).ProvideValue(null);
            }

            private IServiceProvider CreateServiceProvider(object targetProperty, INameScope nameScope, int line, int column, object[] parents)
            {
                // Caller parents come first and parentValues follow. For example, three parents
                // plus two parentValues give five entries.
                var values = new object[parents.Length + parentValues.Length];
                Array.Copy(parents, 0, values, 0, parents.Length);
                Array.Copy(parentValues, 0, values, parents.Length, parentValues.Length);

                var valueTarget = new SimpleValueTargetProvider(values, targetProperty, nameScope);
                var serviceProvider = new XamlServiceProvider();
                // The single target provider is registered under both interfaces, so value-target
                // and reference lookups use the same parent chain and scope.
                serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
                serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
                // The position values passed in are exposed as line info for the extensions.
                serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, column)));
                return serviceProvider;
            }
        }
    }
}
