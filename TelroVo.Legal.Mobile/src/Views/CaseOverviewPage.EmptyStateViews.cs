/*
 * Builds the placeholders shown when the case overview's recent documents or appointments sections
 * are empty. Both templates go through CreateEmptyStateView and differ only in padding and
 * translation key.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        private const string EmptyStateStyleKey = "WkItemCaseOverviewRegular14Gray2Style";

        /// <summary>
        /// The factory runs each time the template is used, so every empty state gets a fresh
        /// layout and label instead of sharing one view.
        /// </summary>
        private DataTemplate CreateRecentDocumentsEmptyStateTemplate()
        {
            return new DataTemplate(() => CreateEmptyStateView(new Thickness(16d, 4d, 16d, 0d), "Case.Overview.RecentDocumentsEmptyState"));
        }

        private DataTemplate CreateAppointmentsEmptyStateTemplate()
        {
            // The bottom padding here is -16, while the recent documents state uses 4 on top and 0
            // at the bottom.
            return new DataTemplate(() => CreateEmptyStateView(new Thickness(16d, 0d, 16d, -16d), "Case.Overview.AppointmentsEmptyState"));
        }

        private View CreateEmptyStateView(Thickness padding, string textKey)
        {
            var layout = new StackLayout
            {
                Padding = padding
            };

            var label = new Label
            {
                Style = FindStaticResource(EmptyStateStyleKey) as Style,
                Text = (string)new TranslateExtension { Text = textKey }.ProvideValue(null)
            };

            layout.Children.Add(label);
            return layout;
        }

    }
}
