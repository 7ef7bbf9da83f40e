/*
 * Builds the identities screen in code: a searchable navigation bar, a paged identity list with
 * header, footer and empty templates, a hidden add button, edge shadows, a spinner, a bottom tab
 * bar and a side menu, all bound by name.
 */
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;


namespace TelroVo.Legal.Mobile.Views
{
    [XamlFilePath("Views/IdentitiesPage.xaml")]
    public partial class IdentitiesPage : WKContentPageBase
    {
        private IdentitiesPage PageRoot;

        /// <summary>
        /// Builds the view tree in code; rootGrid's IsEnabled binding disables the whole page, side
        /// menu included, while IsEnableShell is false.
        /// </summary>
        private void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("PageRoot", this);
            if (StyleId == null)
                StyleId = "PageRoot";
            PageRoot = this;

            SetValue(Shell.NavBarHasShadowProperty, false);
            SetValue(Shell.NavBarIsVisibleProperty, false);
            SetValue(Shell.TabBarIsVisibleProperty, false);

            var identityItemTemplate = new DataTemplate(LoadIdentityDataTemplate);
            Resources.Add("IdentityItemTemplate", identityItemTemplate);
            var identityEmptyItemTemplate = CreateSearchAnywhereTemplate();
            Resources.Add("IdentityEmptyItemTemplate", identityEmptyItemTemplate);
            var identityHeaderItemTemplate = CreateIdentitiesHeaderTemplate();
            Resources.Add("IdentityHeaderItemTemplate", identityHeaderItemTemplate);
            var identityFooterItemTemplate = CreateIdentityItemTemplate();
            Resources.Add("IdentityFooterItemTemplate", identityFooterItemTemplate);

            var identityItemStyle = new Style(typeof(SfListView)) { ApplyToDerivedTypes = true };
            identityItemStyle.Setters.Add(new Setter { Property = SfListView.ItemTemplateProperty, Value = identityItemTemplate });
            Resources.Add("IdentityItemStyle", identityItemStyle);

            var rootGrid = new Grid();
            rootGrid.SetBinding(IsEnabledProperty, new Binding("IsEnableShell"));

            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0d
            };

            var navigationBar = new NavigationBar();
            navigationBar.SetValue(Grid.RowProperty, 0);
            navigationBar.Margin = new Thickness(16d, 0d, 0d, 0d);
            navigationBar.SetBinding(NavigationBar.BackButtonCommandProperty, new Binding("BackButtonCommand"));
            navigationBar.SetBinding(NavigationBar.ClearSearchTextCommandProperty, new Binding("ClearSearchTextCommand"));
            navigationBar.SetBinding(NavigationBar.ConfirmSearchTextCommandProperty, new Binding("ConfirmSearchTextCommand"));
            navigationBar.SetBinding(NavigationBar.IsFocusedSearchBarProperty, new Binding("IsFocusedSearchBar", BindingMode.TwoWay));
            navigationBar.SetBinding(NavigationBar.IsSearchingProperty, new Binding("IsSearching"));
            navigationBar.SetBinding(NavigationBar.OpenSearchCommandProperty, new Binding("OpenSearchCommand"));
            navigationBar.PlaceholderSearchText = (string)((IMarkupExtension)new TranslateExtension { Text = "Identities.SearchPlaceholder" }).ProvideValue(null);
            navigationBar.SetBinding(NavigationBar.SearchTextProperty, new Binding("SearchText", BindingMode.TwoWay));
            navigationBar.SetBinding(NavigationBar.SearchTextChangedCommadProperty, new Binding("SearchTextChangedCommad"));
            navigationBar.SetBinding(NavigationBar.SearchTextFocusedCommandProperty, new Binding("SearchTextFocusedCommand"));
            navigationBar.SetBinding(NavigationBar.SearchTextUnfocusedCommandProperty, new Binding("SearchTextUnfocusedCommand"));
            navigationBar.SetBinding(NavigationBar.ShowSearchBarProperty, new Binding("ShowSearchBar", BindingMode.TwoWay));
            navigationBar.SetValue(NavigationBar.ShowSearchIconProperty, true);
            contentGrid.Children.Add(navigationBar);

            var bodyGrid = new Grid();
            bodyGrid.SetValue(Grid.RowProperty, 1);

            var listGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(10d) },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(10d) }
                },
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var identitiesList = new WKSfListView();
            identitiesList.SetValue(Grid.RowProperty, 0);
            identitiesList.SetValue(Grid.RowSpanProperty, 3);
            identitiesList.SetBinding(WKSfListView.AcceleratorSourceProperty, new Binding("IdentitiesAccelerator"));
            identitiesList.SetValue(WKSfListView.AuthorizationClaimProperty, "Identities");
            identitiesList.SetDynamicResource(WKSfListView.CustomStyleProperty, "IdentityItemStyle");
            identitiesList.EmptyViewTemplate = identityEmptyItemTemplate;
            identitiesList.FooterTemplate = identityFooterItemTemplate;
            identitiesList.HeaderTemplate = identityHeaderItemTemplate;
            identitiesList.SetBinding(WKSfListView.IsBusyProperty, new Binding("IsSkeletonVisible"));
            identitiesList.SetBinding(WKSfListView.IsShowAcceleratorProperty, new Binding("IsGrouped"));
            identitiesList.SetBinding(WKSfListView.ItemsSourceProperty, new Binding("Identities"));
            identitiesList.SetBinding(WKSfListView.RemainingItemsThresholdProperty, new Binding("IsLoadMoreIdentities"));
            identitiesList.SetBinding(WKSfListView.RemainingItemsThresholdReachedCommandProperty, new Binding("LoadMoreIdentitiesCommand"));
            identitiesList.TitlePageNotAuthorized = (string)((IMarkupExtension)new TranslateExtension { Text = "Identities.AllIdentities" }).ProvideValue(null);
            identitiesList.UnauthorizedMessage = (string)((IMarkupExtension)new TranslateExtension { Text = "General.List.NoAuthorizationIdentityMessage" }).ProvideValue(null);
            listGrid.Children.Add(identitiesList);

            var addButton = new SfButton();
            addButton.SetValue(Grid.RowProperty, 0);
            addButton.SetValue(Grid.RowSpanProperty, 3);
            addButton.AutomationId = "IdentitiesPage_AddButton_Identity";
            addButton.SetBinding(SfButton.CommandProperty, new Binding("GoToNewIdentityCommand"));
            addButton.IsVisible = false;
            addButton.Style = (Style)Application.Current.Resources["CircleBottomPlusSfButtonStyle"];
            listGrid.Children.Add(addButton);

            var shadowDown = new ShadowDown();
            shadowDown.SetValue(Grid.RowProperty, 0);
            listGrid.Children.Add(shadowDown);

            var shadowUp = new ShadowUp();
            shadowUp.SetValue(Grid.RowProperty, 2);
            listGrid.Children.Add(shadowUp);

            bodyGrid.Children.Add(listGrid);

            var loading = new TelroVo.Core.Mobile.Abstractions.Controls.WKLoading();
            loading.SetBinding(TelroVo.Core.Mobile.Abstractions.Controls.WKLoading.IsBusyProperty, new Binding("IsSpinnerVisible"));
            bodyGrid.Children.Add(loading);

            contentGrid.Children.Add(bodyGrid);

            var bottomShell = new BottomShellCustom();
            bottomShell.SetValue(Grid.RowProperty, 2);
            bottomShell.SetBinding(IsVisibleProperty, new Binding("ShowSearchBar", BindingMode.TwoWay, (IValueConverter)Application.Current.Resources["BooleanNegationConverter"]));
            bottomShell.SetValue(BottomShellCustom.SelectedTabProperty, 3);
            contentGrid.Children.Add(bottomShell);

            rootGrid.Children.Add(contentGrid);

            var sideMenu = new WKRightSideMenu();
            sideMenu.SetBinding(WKRightSideMenu.CurrentUserProperty, new Binding("IdentityService.User"));
            sideMenu.SetBinding(IsVisibleProperty, new Binding("IsVisibleSideMenu", BindingMode.TwoWay));
            sideMenu.SetBinding(WKRightSideMenu.NotificationSettingsProperty, new Binding("NotificationSettings", BindingMode.TwoWay));
            sideMenu.SetBinding(WKRightSideMenu.SideMenuCommandProperty, new Binding("SelectedSideMenuItemCommand"));
            rootGrid.Children.Add(sideMenu);

            Content = rootGrid;
        }
    }
}
