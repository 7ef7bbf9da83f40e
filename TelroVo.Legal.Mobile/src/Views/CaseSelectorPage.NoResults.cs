/*
 * Builds the view shown when a case search has no results. A DataTemplate wraps a factory that
 * stacks a centered icon glyph, a translated title and a translated hint. Styles and colors come
 * from resource lookups, and text comes from the translation markup extension called in code.
 */
using Microsoft.Extensions.DependencyInjection;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Helpers;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseSelectorPage : BaseSearchPage
    {
        /// <summary>
        /// Template shown when a search returns no cases.
        /// </summary>
        private DataTemplate CreateNoResultsTemplate()
        {
            // Passing the factory method, not a built view, lets the template call it each time it
            // creates content, so every use gets its own view.
            return new DataTemplate(CreateNoResultsView);
        }

        private View CreateNoResultsView()
        {
            var noResultsLayout = new StackLayout
            {
                Margin = new Thickness(16d),
                HorizontalOptions = LayoutOptions.Center
            };

            var iconLabel = new Label
            {
                FontSize = 70d,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetStaticResource<Style>("WkSymbolLabelStyle"),
                Text = "\uEB88",
                TextColor = GetStaticResource<Color>("WkGray4")
            };
            noResultsLayout.Children.Add(iconLabel);

            var titleLabel = new Label
            {
                FontFamily = "FI-Medium",
                FontSize = 20d,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("General.Search.NoResultsFound"),
                TextColor = GetStaticResource<Color>("WkDarkGray")
            };
            noResultsLayout.Children.Add(titleLabel);

            var hintLabel = new Label
            {
                FontFamily = "FI-Regular",
                FontSize = 14d,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("General.Search.TryAdjustingSearch"),
                TextColor = GetStaticResource<Color>("WkBlack")
            };
            noResultsLayout.Children.Add(hintLabel);

            return noResultsLayout;
        }

        /// <summary>
        /// Page-level resources are searched before application-wide ones, so a page entry
        /// overrides an app entry with the same key.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // The cast throws if the stored value is not of type T.
                return (T)value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return (T)value;
            }

            // A key found in neither dictionary yields null for Style and the default struct value
            // for Color.
            return default;
        }

        private static string Translate(string key)
        {
            // Casting to IMarkupExtension lets ProvideValue be called outside XAML, with no
            // service provider supplied.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
