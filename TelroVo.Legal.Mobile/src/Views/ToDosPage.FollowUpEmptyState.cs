/*
 * Builds the views shown for an empty follow-up to-do list. A DataTemplate's factory creates a
 * top-margined StackLayout holding a styled, translated label. A helper also makes a fixed-height
 * spacer, and a style lookup checks page resources before application resources.
 */
using Syncfusion.ListView.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class ToDosPage : WKContentPageBase
    {
        private DataTemplate CreateFollowUpEmptyStateTemplate()
        {
            // Passing the method as the factory means every use of the template builds a fresh
            // view instead of sharing one instance.
            return new DataTemplate(CreateFollowUpEmptyStateView);
        }


        private object CreateFollowUpEmptyStateView()
        {
            var layout = new StackLayout
            {
                Margin = new Thickness(0, 12, 0, 0)
            };

            var label = new Label
            {
                Style = FindStyle("WkItemCaseOverviewRegular14Gray2Style"),
                Text = (string)new TranslateExtension { Text = "ToDos.FollowUpEmptyState" }.ProvideValue(null)
            };

            layout.Children.Add(label);
            return layout;
        }

        private object CreateSpacerView()
        {
            return new StackLayout
            {
                HeightRequest = 8
            };
        }

        private Style FindStyle(string key)
        {
            // A page-level key shadows the application one. If that key's value is not a Style,
            // this returns null without falling back to application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value as Style;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            // With no match, the label keeps default styling.
            return null;
        }
    }
}
