/*
 * Builds the content template for an empty tasks-and-deadlines area: each view it creates is a
 * stack with an 8-unit right margin holding one label, whose text comes from a TranslateExtension
 * key and whose style is looked up by FindStyle.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class TaskFormPage : WKContentPageBase
    {
        private DataTemplate CreateTasksDeadlinesEmptyStateTemplate()
        {
            // The factory runs for each view the template creates, so every view gets its own
            // label and layout.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    Style = FindStyle("WkItemCaseOverviewRegular14Gray2Style"),
                    Text = (string)((IMarkupExtension)new TranslateExtension
                    {
                        Text = "Case.Overview.TasksDeadlinesEmptyState"
                    }).ProvideValue(null)
                };

                var layout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 8, 0)
                };
                layout.Children.Add(label);
                return layout;
            });
        }

        private Style FindStyle(string key)
        {
            // Page resources take priority; if the page's entry for the key is not a Style, the
            // result is null and application resources are not checked.
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
            {
                return pageValue as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue as Style;
            }

            // A null result leaves the label with its default style.
            return null;
        }
    }
}
