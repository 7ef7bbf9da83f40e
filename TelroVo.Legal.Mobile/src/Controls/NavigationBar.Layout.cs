/*
 * Builds the top bar in code as a search bar stacked over a normal bar. Both bind to this
 * control's properties, and ShowSearchBar or its negation makes exactly one of them visible.
 * Styles, colours and converters come from the app resources through FindResource.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
  /// <summary>
  /// Provides the top bar for the screens of the app.
  /// </summary>
  public partial class NavigationBar : ContentView
  {
    private NavigationBar navigationBar;
    private SearchNavigationBar searchnavigationbar;

    /// <summary>
    /// Search bar and normal bar share the same bindings source; ShowSearchBar shows exactly one of
    /// them.
    /// </summary>
    private void InitializeComponent()
    {
      navigationBar = this;

      searchnavigationbar = new SearchNavigationBar();
      searchnavigationbar.SetBinding(SearchNavigationBar.BackButtonCommandProperty, new Binding("BackButtonCommand", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.ClearSearchTextCommandProperty, new Binding("ClearSearchTextCommand", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.ConfirmSearchTextCommandProperty, new Binding("ConfirmSearchTextCommand", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.HiddenBackButtonProperty, new Binding("HiddenSearchBackButton", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.IsFocusedSearchBarProperty, new Binding("IsFocusedSearchBar", BindingMode.TwoWay, source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.IsSearchingProperty, new Binding("IsSearching", source: navigationBar));
      searchnavigationbar.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowSearchBar", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.PlaceholderSearchTextProperty, new Binding("PlaceholderSearchText", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.SearchTextProperty, new Binding("SearchText", BindingMode.TwoWay, source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.SearchTextChangedCommadProperty, new Binding("SearchTextChangedCommad", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.SearchTextFocusedCommandProperty, new Binding("SearchTextFocusedCommand", source: navigationBar));
      searchnavigationbar.SetBinding(SearchNavigationBar.SearchTextUnfocusedCommandProperty, new Binding("SearchTextUnfocusedCommand", source: navigationBar));

      var bar = new Grid
      {
        Margin = new Thickness(0, 0, 10, 0),
        ColumnDefinitions =
        {
          new ColumnDefinition { Width = GridLength.Auto },
          new ColumnDefinition { Width = GridLength.Star },
          new ColumnDefinition { Width = GridLength.Auto },
          new ColumnDefinition { Width = GridLength.Auto },
          new ColumnDefinition { Width = GridLength.Auto }
        },
        ColumnSpacing = 0,
        HeightRequest = 56,
        HorizontalOptions = LayoutOptions.FillAndExpand
      };
      bar.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowSearchBar", converter: (IValueConverter)FindResource("BooleanNegationConverter"), source: navigationBar));

      var backButton = new SfButton
      {
        AutomationId = "NavigationBar_BackButton",
        Style = (Style)FindResource("SfButtonBackArrowNavigationStyle")
      };
      Grid.SetColumn(backButton, 0);
      backButton.SetBinding(SfButton.CommandProperty, new Binding("BackButtonCommand", source: navigationBar));
      backButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HiddenBackButton", converter: (IValueConverter)FindResource("BooleanNegationConverter"), source: navigationBar));
      bar.Children.Add(backButton);

      var logo = new Image
      {
        Margin = new Thickness(-6, 0, 0, 0),
        AutomationId = "NavigationBar_LogoWK",
        HeightRequest = 24,
        HorizontalOptions = LayoutOptions.CenterAndExpand,
        Source = "logo.png",
        VerticalOptions = LayoutOptions.CenterAndExpand,
        WidthRequest = 24
      };
      Grid.SetColumn(logo, 0);
      logo.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLogoVisible", source: navigationBar));
      bar.Children.Add(logo);

      var titles = new StackLayout
      {
        Spacing = 2,
        VerticalOptions = LayoutOptions.Center
      };
      Grid.SetColumn(titles, 1);

      var titleLabel = new Label();
      Grid.SetColumn(titleLabel, 1);
      titleLabel.SetBinding(VisualElement.StyleProperty, new Binding("StyleTitle", source: navigationBar));
      titleLabel.SetBinding(Label.TextProperty, new Binding("Title", source: navigationBar));
      titles.Children.Add(titleLabel);

      var subTitleLabel = new Label();
      subTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSubTitleVisible", source: navigationBar));
      subTitleLabel.SetBinding(VisualElement.StyleProperty, new Binding("StyleSubTitle", source: navigationBar));
      subTitleLabel.SetBinding(Label.TextProperty, new Binding("SubTitle", source: navigationBar));
      titles.Children.Add(subTitleLabel);
      bar.Children.Add(titles);

      var searchButton = new Label
      {
        AutomationId = "NavigationBar_SearchButton",
        FontSize = 20,
        HorizontalOptions = LayoutOptions.Center,
        Style = (Style)FindResource("WkSymbolLabelStyle"),
        Text = "\uEB88",
        TextColor = (Color)FindResource("AccentColor"),
        VerticalOptions = LayoutOptions.Center,
        WidthRequest = 40
      };
      Grid.SetColumn(searchButton, 2);
      searchButton.SetBinding(TouchEffect.CommandProperty, new Binding("OpenSearchCommand", source: navigationBar));
      searchButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowSearchIcon", source: navigationBar));
      bar.Children.Add(searchButton);

      var notificationsButton = new Grid
      {
        Margin = new Thickness(0),
        AutomationId = "NavigationBar_NotificationsButton",
        HorizontalOptions = LayoutOptions.Start,
        WidthRequest = 40
      };
      Grid.SetColumn(notificationsButton, 3);
      notificationsButton.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.OpenNotificationCenterCommand", source: navigationBar));
      notificationsButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsVisibleNotificationsIcon", source: navigationBar));

      var notificationsIcon = new Label
      {
        FontSize = 20,
        HorizontalOptions = LayoutOptions.Start,
        Style = (Style)FindResource("WkSymbolLabelStyle"),
        Text = "\uEBFA",
        TextColor = (Color)FindResource("AccentColor"),
        VerticalOptions = LayoutOptions.Center
      };
      notificationsButton.Children.Add(notificationsIcon);

      var notificationsBadge = new BoxView
      {
        Margin = new Thickness(0, 12, 16, 0),
        BackgroundColor = (Color)FindResource("WkAlarmIconColor"),
        CornerRadius = new CornerRadius(6),
        HeightRequest = 12,
        HorizontalOptions = LayoutOptions.EndAndExpand,
        VerticalOptions = LayoutOptions.StartAndExpand,
        WidthRequest = 12
      };
      notificationsBadge.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.NotificationsCount", converter: (IValueConverter)FindResource("GreaterThanZeroConverter"), source: navigationBar));
      notificationsButton.Children.Add(notificationsBadge);
      bar.Children.Add(notificationsButton);

      var avatar = new AvatarView
      {
        AutomationId = "NavigationBar_OpenSideMenuButton",
        Style = (Style)FindResource("AvatarViewSize24Style")
      };
      Grid.SetColumn(avatar, 4);
      avatar.SetBinding(TouchEffect.CommandProperty, new Binding("OpenSideMenuCommand"));
      avatar.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAvatarVisible", source: navigationBar));
      avatar.SetBinding(AvatarView.TextProperty, new Binding("IdentityService.User.Initials"));
      avatar.SetBinding(AvatarView.ColorProperty, new Binding("IdentityService.User.ColorHex"));
      bar.Children.Add(avatar);

      var rightButton = new SfButton
      {
        AutomationId = "NavigationBar_RightButton"
      };
      Grid.SetColumn(rightButton, 4);
      rightButton.SetBinding(SfButton.CommandProperty, new Binding("RightButtonCommand", source: navigationBar));
      rightButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRightButtonVisible", source: navigationBar));
      rightButton.SetBinding(VisualElement.StyleProperty, new Binding("StyleRightButton", source: navigationBar));
      bar.Children.Add(rightButton);

      Content = new StackLayout
      {
        Children = { searchnavigationbar, bar }
      };
    }

    private static object FindResource(string key)
    {
      // Throws KeyNotFoundException if the key is not registered in the app-wide resources; local
      // or page resources are not searched.
      return Application.Current.Resources[key];
    }
  }
}
