/*
 * Builds the side menu in code. While IsMenuOpened is true, a dimmed area is shown whose tap is
 * handled by HideTapGestureRecognizer_Tapped. Over it sits a white panel holding the user header,
 * the biometric and notification switches bound two-way to this control, and a logout button.
 * GetResource supplies the styles and Translate the texts.
 */
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKRightSideMenu : ContentView
    {
        private void InitializeComponent()
        {
            var overlay = new Grid();
            overlay.SetBinding(IsVisibleProperty, new Binding("IsMenuOpened", BindingMode.TwoWay, source: this));

            var dimArea = new Grid
            {
                BackgroundColor = GetResource<Color>("WkBlackAlpha"),
                MinimumWidthRequest = 100d
            };
            var hideTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            hideTap.Tapped += HideTapGestureRecognizer_Tapped;
            dimArea.GestureRecognizers.Add(hideTap);
            overlay.Children.Add(dimArea);

            var panel = new Grid
            {
                Margin = new Thickness(80, 0, 0, 0),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            for (int i = 0; i < 9; i++)
            {
                panel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            // Row 0: user header
            var header = new Grid { Margin = new Thickness(16, 20, 16, 24) };
            Grid.SetRow(header, 0);

            var headerStack = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };

            var avatar = new AvatarView
            {
                MinimumWidthRequest = 44d,
                Style = GetResource<Style>("AvatarViewSize44Style"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            avatar.SetBinding(AvatarView.TextProperty, new Binding("CurrentUser.Initials", source: this));
            avatar.SetBinding(AvatarView.ColorProperty, new Binding("CurrentUser.ColorHex", source: this));
            headerStack.Children.Add(avatar);

            var userInfo = new StackLayout
            {
                Margin = new Thickness(20, 0, 0, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };

            var nameStack = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 4 };
            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center
            };
            var nameConverter = GetResource<IValueConverter>("AddSpaceNameMiddleLastNameConverter");
            var formattedName = new FormattedString();

            var firstNameSpan = new Span { Style = GetResource<Style>("WkDetailsGeneralNameRegular14BlackSpanStyle") };
            firstNameSpan.SetBinding(Span.TextProperty, new Binding("CurrentUser.FirstName", converter: nameConverter, source: this));
            formattedName.Spans.Add(firstNameSpan);

            var middleNameSpan = new Span { Style = GetResource<Style>("WkDetailsGeneralNameRegular14BlackSpanStyle") };
            middleNameSpan.SetBinding(Span.TextProperty, new Binding("CurrentUser.MiddleName", converter: nameConverter, source: this));
            formattedName.Spans.Add(middleNameSpan);

            var lastNameSpan = new Span { Style = GetResource<Style>("WkDetailsGeneralLastnameMedium14BlackSpanStyle") };
            lastNameSpan.SetBinding(Span.TextProperty, new Binding("CurrentUser.LastName", source: this));
            formattedName.Spans.Add(lastNameSpan);

            nameLabel.FormattedText = formattedName;
            nameStack.Children.Add(nameLabel);
            userInfo.Children.Add(nameStack);

            var lawfirmLabel = new Label { Style = GetResource<Style>("WkSpanRegular14GrayStyle") };
            lawfirmLabel.SetBinding(Label.TextProperty, new Binding("CurrentUser.LawfirmName", source: this));
            userInfo.Children.Add(lawfirmLabel);

            var emailLabel = new Label { Style = GetResource<Style>("WkItemCaseOverviewRegular14BlackStyle") };
            emailLabel.SetBinding(Label.TextProperty, new Binding("CurrentUser.Email", source: this));
            userInfo.Children.Add(emailLabel);

            headerStack.Children.Add(userInfo);
            header.Children.Add(headerStack);
            panel.Children.Add(header);

            // Row 1: separator
            var firstSeparator = new BoxView
            {
                HeightRequest = 1d,
                Style = GetResource<Style>("HorizontalSeparatorStyle")
            };
            Grid.SetRow(firstSeparator, 1);
            panel.Children.Add(firstSeparator);

            // Row 2: settings
            var settingsStack = new StackLayout { Margin = new Thickness(16, 24, 16, 24), Spacing = 0 };
            Grid.SetRow(settingsStack, 2);
            settingsStack.Children.Add(new Label
            {
                Style = GetResource<Style>("WkItemCaseOverviewMedium16BlackStyle"),
                Text = Translate("General.Settings")
            });

            var biometricGrid = CreateSwitchGrid(new Thickness(0, 16, 10, 0));
            var biometricLabel = new Label
            {
                Style = GetResource<Style>("WkItemCaseOverviewRegular14BlackStyle"),
                Text = Translate("General.EnableBiometricLogin")
            };
            Grid.SetColumn(biometricLabel, 0);
            biometricGrid.Children.Add(biometricLabel);

            var biometricSwitch = new WKSwitchButton { AutomationId = "WKRightSideMenu_EnableBiometricLogin" };
            Grid.SetColumn(biometricSwitch, 1);
            biometricSwitch.SetBinding(WKSwitchButton.IsOnProperty, new Binding("IsBiometricEnabled", BindingMode.TwoWay, source: this));
            biometricGrid.Children.Add(biometricSwitch);

            settingsStack.Children.Add(biometricGrid);
            panel.Children.Add(settingsStack);

            // Row 3: separator
            var secondSeparator = new BoxView
            {
                HeightRequest = 1d,
                Style = GetResource<Style>("HorizontalSeparatorStyle")
            };
            Grid.SetRow(secondSeparator, 3);
            panel.Children.Add(secondSeparator);

            // Row 4: notifications / follow-ups
            var notificationsStack = new StackLayout { Margin = new Thickness(16, 16, 16, 16), Spacing = 0 };
            Grid.SetRow(notificationsStack, 4);
            notificationsStack.Children.Add(new Label
            {
                Style = GetResource<Style>("WkItemCaseOverviewMedium16BlackStyle"),
                Text = Translate("General.Notifications")
            });

            var followUpGrid = CreateSwitchGrid(new Thickness(0, 16, 10, 0));
            var followUpLabel = new Label
            {
                Style = GetResource<Style>("WkItemCaseOverviewRegular14BlackStyle"),
                Text = Translate("General.FollowUps")
            };
            Grid.SetColumn(followUpLabel, 0);
            followUpGrid.Children.Add(followUpLabel);

            var followUpSwitch = new WKSwitchButton { AutomationId = "WKRightSideMenu_NotificationSettingsFollowUp" };
            Grid.SetColumn(followUpSwitch, 1);
            followUpSwitch.SetBinding(WKSwitchButton.ChangeStateCommandProperty, new Binding("ChangeStateCommand"));
            followUpSwitch.SetBinding(WKSwitchButton.IsOnProperty, new Binding("NotificationSettings.FollowUp", BindingMode.TwoWay, source: this));
            followUpGrid.Children.Add(followUpSwitch);

            notificationsStack.Children.Add(followUpGrid);
            panel.Children.Add(notificationsStack);

            // Row 5: separator
            var thirdSeparator = new BoxView
            {
                Margin = new Thickness(16, 0, 16, 0),
                HeightRequest = 1d,
                Style = GetResource<Style>("HorizontalSeparatorStyle")
            };
            Grid.SetRow(thirdSeparator, 5);
            panel.Children.Add(thirdSeparator);

            // Row 6: events
            var eventsGrid = CreateSwitchGrid(new Thickness(16, 16, 26, 16));
            Grid.SetRow(eventsGrid, 6);
            var eventsLabel = new Label
            {
                Style = GetResource<Style>("WkItemCaseOverviewRegular14BlackStyle"),
                Text = Translate("General.Events")
            };
            Grid.SetColumn(eventsLabel, 0);
            eventsGrid.Children.Add(eventsLabel);

            var eventsSwitch = new WKSwitchButton { AutomationId = "WKRightSideMenu_NotificationSettingsEvents" };
            Grid.SetColumn(eventsSwitch, 1);
            eventsSwitch.SetBinding(WKSwitchButton.ChangeStateCommandProperty, new Binding("ChangeStateCommand"));
            eventsSwitch.SetBinding(WKSwitchButton.IsOnProperty, new Binding("NotificationSettings.Events", BindingMode.TwoWay, source: this));
            eventsGrid.Children.Add(eventsSwitch);
            panel.Children.Add(eventsGrid);

            // Row 7: separator (hidden)
            var fourthSeparator = new BoxView
            {
                Margin = new Thickness(16, 0, 16, 0),
                HeightRequest = 1d,
                IsVisible = false,
                Style = GetResource<Style>("HorizontalSeparatorStyle")
            };
            Grid.SetRow(fourthSeparator, 7);
            panel.Children.Add(fourthSeparator);

            // Row 8: tasks and deadlines (hidden)
            var tasksGrid = CreateSwitchGrid(new Thickness(16, 16, 26, 16));
            tasksGrid.IsVisible = false;
            Grid.SetRow(tasksGrid, 8);
            var tasksLabel = new Label
            {
                Style = GetResource<Style>("WkItemCaseOverviewRegular14BlackStyle"),
                Text = Translate("General.TasksAndDeadlines")
            };
            Grid.SetColumn(tasksLabel, 0);
            tasksGrid.Children.Add(tasksLabel);

            var tasksSwitch = new WKSwitchButton();
            Grid.SetColumn(tasksSwitch, 1);
            tasksSwitch.SetBinding(WKSwitchButton.ChangeStateCommandProperty, new Binding("ChangeStateCommand"));
            tasksSwitch.SetBinding(WKSwitchButton.IsOnProperty, new Binding("NotificationSettings.Tasks", BindingMode.TwoWay, source: this));
            tasksGrid.Children.Add(tasksSwitch);
            panel.Children.Add(tasksGrid);

            // Row 9: logout
            var logoutButton = new SfButton
            {
                Margin = new Thickness(16, 28, 0, 0),
                AutomationId = "WKRightSideMenu_Logout",
                BackgroundColor = Color.White,
                EnableRippleEffect = true,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = GetResource<Color>("AccentColor"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(logoutButton, 9);
            logoutButton.Clicked += Logout_Tapped;

            var logoutContent = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            logoutContent.Children.Add(new Label
            {
                FontSize = 16d,
                Style = GetResource<Style>("WkContextualMenuIconFontStyle"),
                Text = "\uEB71",
                TextColor = GetResource<Color>("AccentColor")
            });
            logoutContent.Children.Add(new Label
            {
                Margin = new Thickness(8, 0, 0, 0),
                FontSize = 16d,
                Style = GetResource<Style>("WkDetailsGeneralNameRegular14BlackSpanStyle"),
                Text = Translate("General.Logout"),
                TextColor = GetResource<Color>("AccentColor")
            });
            logoutButton.Content = logoutContent;
            panel.Children.Add(logoutButton);

            overlay.Children.Add(panel);

            var root = new Grid();
            root.Children.Add(overlay);
            Content = root;
        }

        private static Grid CreateSwitchGrid(Thickness margin)
        {
            var grid = new Grid
            {
                Margin = margin,
                ColumnSpacing = 16
            };
            // Star label column takes the leftover width and the Auto switch column keeps its
            // natural size, keeping each switch aligned on the right.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            return grid;
        }

        /// <summary>
        /// Casts the application resource straight to T; a missing key or a resource of another
        /// type throws here, so every style, color and converter key used above must exist in the
        /// application resources.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // The TranslateExtension is called through IMarkupExtension with a null service
            // provider, so the key is translated directly in code.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
