/*
 * Builds the appointments header for the case overview page in code: a one-unit separator above a
 * stack holding an empty-state item and a count header. Both children show or hide from the view
 * model's appointment total, so exactly one of them is visible for a given count. Resources come
 * from the page dictionary first, then the application.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using TranslateExtension = TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Page class for CaseOverviewPage.
    /// </summary>
	public partial class CaseOverviewPage : WKContentPageBase
	{
        private object LoadAppointmentsHeaderTemplate()
        {
            var root = new Grid();

            var separator = new StackLayout();
            separator.HeightRequest = 1d;
            root.Children.Add(separator);

            var content = new StackLayout();
            content.Spacing = 0d;

            var emptyItem = new NoDateEmptyItem();
            // The translation is resolved once, when the template is built, and the result is cast
            // to string.
            emptyItem.Subtitle = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.Overview.AppointmentsEmptyState" }).ProvideValue(null);
            // With ConditionType None, VariableMultiValueConverter yields true only when no bound
            // value is true. So the empty item shows when the total is not greater than zero; for
            // example, 0 gives false from GreaterThanZeroConverter and makes the item visible.
            var emptyItemVisibility = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.None }
            };
            emptyItemVisibility.Bindings.Add(new Binding("BindingContext.AppointmentsTotalCount",
                converter: (IValueConverter)GetStaticResource("GreaterThanZeroConverter")));
            emptyItem.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, emptyItemVisibility);
            content.Children.Add(emptyItem);

            var header = new CollectionViewHeader();
            // This is the inverse of the empty item's rule: the header shows only when the total
            // is above zero.
            header.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("BindingContext.AppointmentsTotalCount",
                converter: (IValueConverter)GetStaticResource("GreaterThanZeroConverter"),
                source: PageRoot));
            header.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
            // The first label shows the total as text through CountToStringConverter.
            header.SetBinding(CollectionViewHeader.LabelFirstProperty, new Binding("BindingContext.AppointmentsTotalCount",
                converter: (IValueConverter)GetStaticResource("CountToStringConverter"),
                source: PageRoot));
            header.SetValue(CollectionViewHeader.LabelFirstStyleProperty, GetStaticResource("WkItemCaseOverviewRegular14GrayStyle"));
            content.Children.Add(header);

            root.Children.Add(content);
            return root;
        }

        /// <summary>
        /// Page resources take precedence over application-wide ones. A key missing from both makes
        /// the application dictionary's indexer throw.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Xamarin.Forms.Application.Current.Resources[key];
        }
	}
}
