/*
 * Builds two data templates, each a padded stack holding one gray translated label, for the case
 * overview's tasks/deadlines and case-notes empty states. Labels get their style by key, looking
 * in the page's resources before the application's.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        private const string EmptyStateLabelStyleKey = "WkItemCaseOverviewRegular14Gray2Style";

        private DataTemplate CreateTasksDeadlinesEmptyStateTemplate()
        {
            // The factory lambda runs each time the template is inflated, so every use gets its
            // own StackLayout and Label.
            return new DataTemplate(() => new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 8),
                Padding = new Thickness(16, 0, 24, -16),
                Children = { CreateEmptyStateLabel("Case.Overview.TasksDeadlinesEmptyState") }
            });
        }

        private DataTemplate CreateCaseNotesEmptyStateTemplate()
        {
            return new DataTemplate(() => new StackLayout
            {
                Padding = new Thickness(16, 0, 16, -16),
                Children = { CreateEmptyStateLabel("Case.Overview.CaseNotesEmptyState") }
            });
        }

        private Label CreateEmptyStateLabel(string textKey)
        {
            // Text is resolved once here with a null service provider, so it is a fixed string,
            // not a binding.
            var translate = new TranslateExtension { Text = textKey };
            return new Label
            {
                Style = FindStyle(EmptyStateLabelStyleKey),
                Text = (string)((IMarkupExtension)translate).ProvideValue(null)
            };
        }

        private Style FindStyle(string key)
        {
            // A page-level entry wins; if it exists but isn't a Style, the result is null with no
            // application fallback.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value as Style;
            }

            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            // A null Style leaves the label with default appearance.
            return null;
        }
    }
}
