/*
 * Builds the timesheet list header as a view tree in code: a one-unit separator above a grid that
 * holds an empty-state message and a count header. Both children bind to the same total-count path
 * on PageRoot and show opposite states, so the message appears when the count header is hidden.
 * Styles and converters are resolved by key through LookupStaticResource.
 */
using System;
using DevExpress.XamarinForms.CollectionView;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class TimesheetPage : WKContentPageBase
    {
        /// <summary>
        /// The path is resolved against PageRoot as the explicit binding source, so it reads the
        /// page's BindingContext rather than whatever context the header template inherits.
        /// </summary>
        private const string TimesheetsTotalCountPath = "BindingContext.TimesheetsTotalCount";

        private Grid CreateTimesheetsHeaderTemplate()
        {
            var root = new Grid();

            var separator = new StackLayout
            {
                HeightRequest = 1d
            };
            root.Children.Add(separator);

            var content = new Grid();

            var emptyStateLayout = new StackLayout
            {
                Padding = new Thickness(16d, 12d, 16d, 0d)
            };
            // With ConditionType None, the toolkit's VariableMultiValueConverter yields true only
            // when none of the bound values is true. This layout is therefore visible exactly when
            // the GreaterThanZeroConverter result, which drives the header's visibility below, is
            // not true.
            emptyStateLayout.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter
                {
                    ConditionType = MultiBindingCondition.None
                },
                Bindings =
                {
                    new Binding(TimesheetsTotalCountPath, converter: (IValueConverter)LookupStaticResource("GreaterThanZeroConverter"), source: PageRoot)
                }
            });

            var emptyStateLabel = new Label
            {
                Style = (Style)LookupStaticResource("WkItemCaseOverviewRegular14Gray2Style"),
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.Overview.TimesheetsEmptyState" }).ProvideValue(null)
            };
            emptyStateLayout.Children.Add(emptyStateLabel);
            content.Children.Add(emptyStateLayout);

            var header = new CollectionViewHeader();
            header.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(TimesheetsTotalCountPath, converter: (IValueConverter)LookupStaticResource("GreaterThanZeroConverter"), source: PageRoot));
            header.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
            // The first label shows the count as text through CountToStringConverter. It binds to
            // the same path as the visibility bindings, so the label and the visible state change
            // together.
            header.SetBinding(CollectionViewHeader.LabelFirstProperty,
                new Binding(TimesheetsTotalCountPath, converter: (IValueConverter)LookupStaticResource("CountToStringConverter"), source: PageRoot));
            header.SetValue(CollectionViewHeader.LabelFirstStyleProperty, LookupStaticResource("WkItemCaseOverviewRegular14GrayStyle"));
            content.Children.Add(header);

            root.Children.Add(content);
            return root;
        }

        private object LookupStaticResource(string key)
        {
            // Page-level resources take precedence over application-level ones with the same key.
            // A key found in neither yields null, so the callers' casts produce a null style or
            // converter instead of throwing.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }
    }
}
