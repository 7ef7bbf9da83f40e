/*
 * Builds two code-defined data templates for the to-do page: a tab header and a description label.
 * Each tab is a 56-high grid with its title above a 2-high underline. Tapping a tab sends that
 * item's Id to the page view model's tab-change command. The title's font, text and colour and the
 * underline's colour all come from bound properties on each tab item.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TelroVo.Legal.Mobile.Views
{
    public partial class ToDosPage : WKContentPageBase
    {
        private DataTemplate CreateTabItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // The fixed 24-wide second column leaves empty space after each title, and the
                // 2-high second row holds the underline.
                var tabGrid = new Grid
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    HeightRequest = 56,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = 24 }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = 2 }
                    }
                };
                // Inside the template the binding context is the tab item, so the page's
                // view-model command is reached through PageRoot's BindingContext.
                tabGrid.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.ChangeSelectedTabCommand", source: PageRoot));
                // The tapped item's Id becomes the command parameter, so one command serves every
                // tab.
                tabGrid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("Id"));

                var titleLabel = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(titleLabel, 0);
                titleLabel.SetBinding(Label.FontFamilyProperty, new Binding("FontTitle"));
                titleLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                titleLabel.SetBinding(Label.TextColorProperty, new Binding("ColorTitle"));
                tabGrid.Children.Add(titleLabel);

                var underline = new StackLayout
                {
                    HeightRequest = 2
                };
                Grid.SetRow(underline, 1);
                // The underline's colour is bound to the item's own BackgroundColor.
                underline.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor"));
                tabGrid.Children.Add(underline);

                return tabGrid;
            });
        }

        private DataTemplate CreateDescriptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var descriptionLabel = new Label
                {
                    Margin = new Thickness(16, 16, 16, 16),
                    Style = FindStyle("WKSelectedItem")
                };
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                return descriptionLabel;
            });
        }

    }
}
