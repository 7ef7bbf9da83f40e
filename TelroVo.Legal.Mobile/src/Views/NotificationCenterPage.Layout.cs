/*
 * Builds the notification center screen in code and sets it as the page content. The screen has a
 * toolbar with a back button, a title, a count badge and a dismiss-all action, above a paged
 * notification list. A filter bottom sheet, a side menu, a not-authorized popup and a loading
 * spinner are layered over it in one grid. Item templates, a per-notification template selector
 * and a list style are registered in Resources first and then read back by key, so those adds must
 * stay ahead of the lookups. Every behavior is a binding by property name to the page's binding
 * context.
 */
using System;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.EffectsView;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.TemplateSelectors;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class NotificationCenterPage : WKContentPageBase
    {
        /// <summary>
        /// Builds the page's content in code; the two item layouts that the XAML holds are its resources.
        /// </summary>
        private void InitializeContent()
        {
            // Must run before the filter bindings below, which use PageRoot as their Source with a
            // path that starts at BindingContext. With a null Source they would resolve against
            // the element's own binding context instead.
            PageRoot = this;
            // The page draws its own toolbar, so Shell's navigation bar, its shadow and the tab
            // bar are all turned off.
            Shell.SetNavBarHasShadow(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);

            // The selector built next reads both of these keys back, so these adds have to stay
            // above it.
            Resources.Add("EmptyItemTemplate", CreatePushNotAvailableTemplate());
            Resources.Add("AppointmentHearingNotificationItemTemplate", new DataTemplate(LoadDataTemplate));

            // Picks a template for each notification. The follow-up and task-deadline keys are
            // looked up from resources already in scope when this runs.
            var notificationDataTemplateSelector = new NotificationDataTemplateSelector
            {
                AppointmentHearingItemTemplate = FindResource<DataTemplate>("AppointmentHearingNotificationItemTemplate"),
                EmptyItemTemplate = FindResource<DataTemplate>("EmptyItemTemplate"),
                FollowUpItemTemplate = FindResource<DataTemplate>("FollowUpNotificationItemTemplate"),
                TaskDeadlineItemTemplate = FindResource<DataTemplate>("TaskDeadlineNotificationItemTemplate")
            };
            // Registered under a key so the list style below can fetch it back by the same name.
            Resources.Add("NotificationDataTemplateSelector", notificationDataTemplateSelector);

            // ApplyToDerivedTypes lets this style also apply to subclasses of SfListView. Its only
            // setter makes the selector the list's item template.
            var notificationItemStyle = new Style(typeof(Syncfusion.ListView.XForms.SfListView))
            {
                ApplyToDerivedTypes = true
            };
            notificationItemStyle.Setters.Add(new Setter
            {
                Property = Syncfusion.ListView.XForms.SfListView.ItemTemplateProperty,
                Value = FindResource<object>("NotificationDataTemplateSelector")
            });
            Resources.Add("NotificationItemStyle", notificationItemStyle);

            // Empty, header and footer templates for the list. The header template's loader
            // receives this page through parentValues.
            Resources.Add("NotificationEmptyItemTemplate", CreateNoDataTemplate());
            Resources.Add("NotificationHeaderItemTemplate", new DataTemplate(new dp { parentValues = new object[] { this } }.LoadDataTemplate));
            Resources.Add("NotificationFooterItemTemplate", CreateSpacerTemplate());

            // Looked up once and shared by the badge and dismiss-all visibility bindings.
            var greaterThanZeroConverter = FindResource<IValueConverter>("GreaterThanZeroConverter");

            // Single-cell grid whose children stack in the order they are added. The list layer
            // comes first, and the filter sheet, side menu, popup and spinner each draw over
            // everything added before them.
            var rootGrid = new Grid();

            // Toolbar and notification list
            var mainGrid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                RowSpacing = 0d
            };

            // Three columns: the back button (auto), the title with its badge (star, taking the
            // remaining width) and dismiss-all (auto). The toolbar is a fixed 56 high, with
            // margins of 16 on the left and 10 on the right.
            var toolbarGrid = new Grid
            {
                Margin = new Thickness(16d, 0d, 10d, 0d),
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                ColumnSpacing = 0d,
                HeightRequest = 56d,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var backButton = new SfButton
            {
                AutomationId = "NotificationCenterPage_BackButton"
            };
            Grid.SetColumn(backButton, 0);
            backButton.SetBinding(SfButton.CommandProperty, new Binding("BackButtonCommand"));
            backButton.Style = FindResource<Style>("SfButtonBackArrowNavigationStyle");
            toolbarGrid.Children.Add(backButton);

            // A horizontal stack, so the badge sits directly after the title text, 6 apart.
            var titleLayout = new StackLayout
            {
                Margin = new Thickness(0d, 0d, 8d, 0d),
                Orientation = StackOrientation.Horizontal,
                Spacing = 6d
            };
            Grid.SetColumn(titleLayout, 1);

            var titleLabel = new Label
            {
                Style = FindResource<Style>("ToolbarTitleLabelStyle"),
                Text = Translate("NotificationCenter.Title")
            };
            titleLayout.Children.Add(titleLabel);

            // The badge is a Frame 16 high, end-aligned in the stack and pushed 4 down from the
            // stack's top.
            var countBadge = new Frame
            {
                Margin = new Thickness(0d, 4d, 0d, 0d),
                Padding = new Thickness(8d, 0d, 8d, 0d),
                BackgroundColor = FindResource<Color>("WkAlarmIconColor"),
                HeightRequest = 16d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(countBadge, 0);
            // Shown or hidden from NotificationsCount through the shared converter. The label
            // inside shows the same number.
            countBadge.SetBinding(VisualElement.IsVisibleProperty, new Binding("NotificationsCount", converter: greaterThanZeroConverter));

            // The -1 top padding moves the text up one unit inside the 16-high badge.
            var countLabel = new Label
            {
                Padding = new Thickness(0d, -1d, 0d, 0d),
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                Opacity = 1d,
                Style = FindResource<Style>("WkLabelMedium11WhiteStyle"),
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center
            };
            countLabel.SetBinding(Label.TextProperty, new Binding("NotificationsCount"));
            countBadge.Content = countLabel;
            titleLayout.Children.Add(countBadge);
            toolbarGrid.Children.Add(titleLayout);

            // Dismiss-all is an SfEffectsView wrapping a label, not a button, and its command is
            // wired to TouchUpCommand.
            var dismissAllButton = new SfEffectsView
            {
                AutomationId = "NotificationCenterPage_DismissAllButton",
                Style = FindResource<Style>("WkSfEffectsViewStyle")
            };
            Grid.SetColumn(dismissAllButton, 2);
            // Unlike the badge, this follows NotificationsTotalCount. It can therefore differ from
            // the badge, for example when NotificationsCount is 0 and NotificationsTotalCount is
            // 3.
            dismissAllButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("NotificationsTotalCount", converter: greaterThanZeroConverter));
            dismissAllButton.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("DismissAllNotificationsCommand"));

            var dismissAllLabel = new Label
            {
                Style = FindResource<Style>("ToolbarRightButtonLabelStyle"),
                Text = Translate("NotificationCenter.DismissAll")
            };
            dismissAllButton.Content = dismissAllLabel;
            toolbarGrid.Children.Add(dismissAllButton);
            mainGrid.Children.Add(toolbarGrid);

            // Placed in row 1, the star row, so the list gets all the height below the toolbar.
            var listContainerGrid = new Grid();
            Grid.SetRow(listContainerGrid, 1);

            // Rows of 10, star and 10. The list spans all three rows, while the shadows occupy the
            // two 10-high edge rows on top of it.
            var listGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = new GridLength(10d) },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(10d) }
                },
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var notificationsList = new WKSfListView();
            Grid.SetRow(notificationsList, 0);
            Grid.SetRowSpan(notificationsList, 3);
            // Set as a dynamic resource, so the style is re-applied if NotificationItemStyle is
            // later replaced in the resources.
            notificationsList.SetDynamicResource(WKSfListView.CustomStyleProperty, "NotificationItemStyle");
            notificationsList.EmptyViewTemplate = FindResource<DataTemplate>("NotificationEmptyItemTemplate");
            notificationsList.FooterTemplate = FindResource<DataTemplate>("NotificationFooterItemTemplate");
            notificationsList.HeaderTemplate = FindResource<DataTemplate>("NotificationHeaderItemTemplate");
            // IsSkeletonVisible drives the list's own busy state. This is separate from
            // IsSpinnerVisible, which drives the page-wide spinner.
            notificationsList.SetBinding(WKSfListView.IsBusyProperty, new Binding("IsSkeletonVisible"));
            notificationsList.SetBinding(WKSfListView.ItemsSourceProperty, new Binding("Notifications"));
            // Paging is bound here: a threshold and the command to run when it is reached both
            // come from the view model.
            notificationsList.SetBinding(WKSfListView.RemainingItemsThresholdProperty, new Binding("RemainingItemsNotificationsThreshold"));
            notificationsList.SetBinding(WKSfListView.RemainingItemsThresholdReachedCommandProperty, new Binding("LoadMoreNotificationsCommand"));
            listGrid.Children.Add(notificationsList);

            // Added after the list, so both shadows draw over its top and bottom edge rows.
            var shadowDown = new ShadowDown();
            Grid.SetRow(shadowDown, 0);
            listGrid.Children.Add(shadowDown);

            var shadowUp = new ShadowUp();
            Grid.SetRow(shadowUp, 2);
            listGrid.Children.Add(shadowUp);

            listContainerGrid.Children.Add(listGrid);
            mainGrid.Children.Add(listContainerGrid);
            rootGrid.Children.Add(mainGrid);

            // Filter panel
            var filtersGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0d
            };
            // The whole filter layer is visible only while VisibleFilterNotifications is true. The
            // binding is TwoWay, so a change made on the view side writes back.
            filtersGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleFilterNotifications", BindingMode.TwoWay));

            // Fills the star row above the sheet, and touching it runs
            // HiddenFiltersNotificationsCommand.
            var filtersOverlay = new StackLayout
            {
                BackgroundColor = FindResource<Color>("WkBlackAlpha"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(filtersOverlay, 0);
            // The path goes through PageRoot's BindingContext, so the command is found on the
            // page's view model whatever this element's own context is.
            filtersOverlay.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.HiddenFiltersNotificationsCommand", source: PageRoot));
            filtersGrid.Children.Add(filtersOverlay);

            // The bottom sheet is end-aligned in the Auto row. Its -1 bottom margin runs it one
            // unit past the grid's lower edge.
            var filtersPanel = new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, -1d),
                BackgroundColor = Color.White,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(filtersPanel, 1);

            var handleLayout = new StackLayout
            {
                Margin = new Thickness(16d, 8d, 16d, 0d)
            };
            // Drag-handle bar, 64 by 4. Its corner radius is 4 on Android, 3 on iOS and the
            // default on any other platform.
            var handle = new BoxView
            {
                BackgroundColor = FindResource<Color>("WkGray4"),
                CornerRadius = Device.RuntimePlatform == Device.Android
                    ? new CornerRadius(4d)
                    : Device.RuntimePlatform == Device.iOS ? new CornerRadius(3d) : default,
                HeightRequest = 4d,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 64d
            };
            handleLayout.Children.Add(handle);
            filtersPanel.Children.Add(handleLayout);

            // Header with a fixed 20-wide icon column, then the title, 8 apart.
            var filtersHeaderGrid = new Grid
            {
                Margin = new Thickness(16d, 16d, 16d, 16d),
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = new GridLength(20d) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 8d
            };

            var filtersIconLabel = new Label
            {
                FontSize = 16d,
                Style = FindResource<Style>("WkContextualMenuIconFontStyle"),
                Text = "\uEB7B",
                TextColor = FindResource<Color>("WkBlack")
            };
            Grid.SetColumn(filtersIconLabel, 0);
            filtersHeaderGrid.Children.Add(filtersIconLabel);

            var filtersTitleLabel = new Label
            {
                Style = FindResource<Style>("WkContextualMenuMedium16BlackStyle"),
                Text = Translate("Generals.Filters")
            };
            Grid.SetColumn(filtersTitleLabel, 1);
            filtersHeaderGrid.Children.Add(filtersTitleLabel);
            filtersPanel.Children.Add(filtersHeaderGrid);

            // Full-width separators 1 high, one above and one below the filter sections.
            var topSeparator = new BoxView
            {
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = FindResource<Color>("WkGray3")
            };
            filtersPanel.Children.Add(topSeparator);

            var filterSectionsLayout = new StackLayout
            {
                Margin = new Thickness(16d, 16d, 16d, 16d),
                Spacing = 20d
            };

            var typeFilterLayout = new StackLayout
            {
                Spacing = 16d
            };

            var typeFilterLabel = new Label
            {
                Style = FindResource<Style>("WkContextualMenuMedium12BlackStyle"),
                Text = Translate("General.Filter.Type")
            };
            typeFilterLayout.Children.Add(typeFilterLabel);

            // Filter chips sit in one horizontal row, 16 apart, at a fixed height of 50. Single
            // selection keeps at most one chip chosen.
            var typeFilterCollection = new CollectionView
            {
                HeightRequest = 50d,
                SelectionMode = Xamarin.Forms.SelectionMode.Single,
                ItemTemplate = CreateDescriptionTemplate(),
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Horizontal)
                {
                    HorizontalItemSpacing = 16d
                }
            };
            typeFilterCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("NotificationsFilter"));
            // TwoWay, so picking a chip only writes SelectedNotificationsFilter. Nothing else here
            // runs on selection; the show-results button below sends the command.
            typeFilterCollection.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding("SelectedNotificationsFilter", BindingMode.TwoWay));
            typeFilterLayout.Children.Add(typeFilterCollection);

            filterSectionsLayout.Children.Add(typeFilterLayout);
            filtersPanel.Children.Add(filterSectionsLayout);

            var bottomSeparator = new BoxView
            {
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = FindResource<Color>("WkGray3")
            };
            filtersPanel.Children.Add(bottomSeparator);

            var showResultsLayout = new StackLayout();
            var showResultsButton = new Button
            {
                Margin = new Thickness(16d),
                AutomationId = "NotificationCenterPage_FiltersNotifications_ShowResult",
                Text = Translate("General.ShowResults")
            };
            // Uses the same PageRoot-sourced path as the overlay, so the command comes from the
            // page's view model.
            showResultsButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SetFiltersNotificationsCommand", source: PageRoot));
            showResultsLayout.Children.Add(showResultsButton);
            filtersPanel.Children.Add(showResultsLayout);

            filtersGrid.Children.Add(filtersPanel);
            rootGrid.Children.Add(filtersGrid);

            // The side menu, popup and spinner sit above the filter layer because later children
            // draw on top.
            var sideMenu = new WKRightSideMenu();
            sideMenu.SetBinding(WKRightSideMenu.CurrentUserProperty, new Binding("IdentityService.User"));
            sideMenu.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleSideMenu", BindingMode.TwoWay));
            sideMenu.SetBinding(WKRightSideMenu.SideMenuCommandProperty, new Binding("SelectedSideMenuItemCommand"));
            rootGrid.Children.Add(sideMenu);

            // TwoWay, so a change the popup makes to its own visibility writes back to
            // IsOpenedNotAuthorized.
            var notAuthorizedPopup = new PopupNotAuthorized();
            notAuthorizedPopup.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOpenedNotAuthorized", BindingMode.TwoWay));
            rootGrid.Children.Add(notAuthorizedPopup);

            // Added last, so the spinner draws over every other layer while IsSpinnerVisible is
            // true.
            var loading = new TelroVo.Core.Mobile.Abstractions.Controls.WKLoading();
            loading.SetBinding(TelroVo.Core.Mobile.Abstractions.Controls.WKLoading.IsBusyProperty, new Binding("IsSpinnerVisible"));
            rootGrid.Children.Add(loading);

            Content = rootGrid;
        }

        /// <summary>
        /// Resolves a text key by calling TranslateExtension directly with no service provider. The
        /// result is cast to string, so a non-string value would throw InvalidCastException.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)new TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension { Text = key }.ProvideValue(null);
        }
    }

}
