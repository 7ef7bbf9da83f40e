/*
 * Builds the header shown above the identities list as a DataTemplate whose content is a three-row
 * grid: a caption for the whole list, a "search anywhere" entry and a caption showing the result
 * count. Each row's visibility comes from a MultiBinding that combines properties of the page's
 * BindingContext, so the rows switch between browsing and searching states. Translate turns
 * resource keys into display strings for the captions.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Scheduler;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;

using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class IdentitiesPage : WKContentPageBase
    {
        /// <summary>
        /// The lambda runs each time the template is instantiated, so the lookups and bindings
        /// below are rebuilt for every header instance.
        /// </summary>
        private DataTemplate CreateIdentitiesHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                // Bindings below use this element as their source with paths starting at
                // "BindingContext.", so they read the page's view model rather than whatever
                // BindingContext the header itself is given.
                var pageRoot = FindByName("PageRoot");

                var grid = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                var allIdentitiesHeader = new CollectionViewHeader
                {
                    Padding = new Thickness(16, 0, 16, -8),
                    LabelFirst = Translate("Identities.AllIdentities")
                };
                Grid.SetRow(allIdentitiesHeader, 0);
                // The filter button is turned off on both captions; only the label is used.
                allIdentitiesHeader.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
                allIdentitiesHeader.SetValue(CollectionViewHeader.LabelFirstStyleProperty, FindResource("WkItemCaseOverviewMedium16BlackStyle"));
                // VariableMultiValueConverter with ConditionType All yields true only when every
                // bound value is true; here both values pass through the BooleanNegationConverter
                // resource first, so ShowSearchBar and IsFirstStart must each come out true after
                // that resource is applied.
                allIdentitiesHeader.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
                {
                    Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                    Bindings =
                    {
                        new Binding("BindingContext.ShowSearchBar", converter: (IValueConverter)FindResource("BooleanNegationConverter"), source: pageRoot),
                        new Binding("BindingContext.IsFirstStart", converter: (IValueConverter)FindResource("BooleanNegationConverter"), source: pageRoot)
                    }
                });
                grid.Children.Add(allIdentitiesHeader);

                var searchAnywhereItem = new SearchAnywhereItem
                {
                    Title = Translate("General.Search.SearchAnywhere"),
                    Subtitle = Translate("General.Search.DidntFindWhatYouWereLookingFor")
                };
                Grid.SetRow(searchAnywhereItem, 1);
                // The command is taken from the page's view model, so tapping the item acts on the
                // page state, not on the header.
                searchAnywhereItem.SetBinding(SearchAnywhereItem.OpenGlobalSearchCommandProperty, new Binding("BindingContext.OpenGlobalSearchCommand", source: pageRoot));
                // Shown only when ShowSearchBar is true and IdentitiesTotalCount passes the
                // GreaterThanZeroConverter resource.
                searchAnywhereItem.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
                {
                    Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                    Bindings =
                    {
                        new Binding("BindingContext.ShowSearchBar", source: pageRoot),
                        new Binding("BindingContext.IdentitiesTotalCount", converter: (IValueConverter)FindResource("GreaterThanZeroConverter"), source: pageRoot)
                    }
                });
                grid.Children.Add(searchAnywhereItem);

                var resultsHeader = new CollectionViewHeader
                {
                    Padding = new Thickness(16, 0, 16, 0)
                };
                Grid.SetRow(resultsHeader, 2);
                resultsHeader.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
                // The label text follows IdentitiesTotalCount through the CountToStringConverter
                // resource, so it updates whenever the count changes.
                resultsHeader.SetBinding(CollectionViewHeader.LabelFirstProperty, new Binding("BindingContext.IdentitiesTotalCount", converter: (IValueConverter)FindResource("CountToStringConverter"), source: pageRoot));
                resultsHeader.SetValue(CollectionViewHeader.LabelFirstStyleProperty, FindResource("WkItemCaseOverviewRegular14GrayStyle"));
                // Needs three conditions at once: ShowSearchBar true, IsSearching after
                // BooleanNegationConverter, and IdentitiesTotalCount after
                // GreaterThanZeroConverter.
                resultsHeader.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
                {
                    Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                    Bindings =
                    {
                        new Binding("BindingContext.ShowSearchBar", source: pageRoot),
                        new Binding("BindingContext.IsSearching", converter: (IValueConverter)FindResource("BooleanNegationConverter"), source: pageRoot),
                        new Binding("BindingContext.IdentitiesTotalCount", converter: (IValueConverter)FindResource("GreaterThanZeroConverter"), source: pageRoot)
                    }
                });
                grid.Children.Add(resultsHeader);

                return grid;
            });
        }

        private static string Translate(string key)
        {
            // Calls the markup extension directly with a null service provider and casts its
            // result to string, so a call such as Translate("Identities.AllIdentities") returns
            // the text for that key.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

    }
}
