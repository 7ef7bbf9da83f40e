/*
 * Builds the case details page in code: swipeable case tabs under a custom header strip, a bottom
 * drawer menu, a spinner and an unauthorized popup, all bound to view-model properties.
 */
using DevExpress.XamarinForms.Navigation;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.TemplateSelectors;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseDetailsPage : WKContentPageBase
    {
        /// <summary>
        /// The header CollectionView and the tab view both bind CasesDetailsItemTabView, so the
        /// header items follow the same list as the tabs.
        /// </summary>
        private void InitializeComponent()
        {
            var tabView = new TabView();
            var menuLayout = new StackLayout { Margin = new Thickness(16, 8, 16, 0) };

            var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("PageRoot", this);
            if (StyleId == null)
            {
                StyleId = "PageRoot";
            }
            nameScope.RegisterName("nestedTabView", tabView);
            if (tabView.StyleId == null)
            {
                tabView.StyleId = "nestedTabView";
            }
            nameScope.RegisterName("menu", menuLayout);
            if (menuLayout.StyleId == null)
            {
                menuLayout.StyleId = "menu";
            }
            PageRoot = this;
            nestedTabView = tabView;
            menu = menuLayout;

            var resourceDictionary = new ResourceDictionary();
            Resources = resourceDictionary;

            var caseDetailsItemLoader = new CaseDetailsItemTemplateLoader { root = this };
            var caseDetailsItemTemplate = new DataTemplate(caseDetailsItemLoader.LoadDataTemplate);
            caseDetailsItemLoader.parentValues = new object[] { caseDetailsItemTemplate, resourceDictionary, this };
            resourceDictionary.Add("CaseDetailsItemTemplate", caseDetailsItemTemplate);

            var caseSubCaseItemLoader = new CaseSubCaseItemTemplateLoader { root = this };
            var caseSubCaseItemTemplate = new DataTemplate(caseSubCaseItemLoader.LoadDataTemplate);
            caseSubCaseItemLoader.parentValues = new object[] { caseSubCaseItemTemplate, resourceDictionary, this };
            resourceDictionary.Add("CaseSubCaseItemTemplate", caseSubCaseItemTemplate);

            var caseDetailsDataTemplateSelector = new CaseDetailsDataTemplateSelector
            {
                CaseDetailsItemTemplate = caseDetailsItemTemplate,
                CaseSubCaseItemTemplate = caseSubCaseItemTemplate
            };
            resourceDictionary.Add("CaseDetailsDataTemplateSelector", caseDetailsDataTemplateSelector);

            var subCaseItemLoader = new SubCaseItemTemplateLoader { root = this };
            var subCaseItemTemplate = new DataTemplate(subCaseItemLoader.LoadDataTemplate);
            subCaseItemLoader.parentValues = new object[] { subCaseItemTemplate, resourceDictionary, this };
            resourceDictionary.Add("SubCaseItemTemplate", subCaseItemTemplate);

            var subCaseItemStyle = new Style(typeof(Syncfusion.ListView.XForms.SfListView)) { ApplyToDerivedTypes = true };
            subCaseItemStyle.Setters.Add(new Setter
            {
                Property = Syncfusion.ListView.XForms.SfListView.ItemTemplateProperty,
                Value = subCaseItemTemplate
            });
            resourceDictionary.Add("SubCaseItemStyle", subCaseItemStyle);

            SetValue(Shell.NavBarHasShadowProperty, false);
            SetValue(Shell.NavBarIsVisibleProperty, false);
            SetValue(Shell.TabBarIsVisibleProperty, false);

            var content = new Grid();

            var headerGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(56) },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            Grid.SetRow(tabView, 0);
            Grid.SetRowSpan(tabView, 2);
            Grid.SetColumn(tabView, 0);
            Grid.SetColumnSpan(tabView, 2);
            tabView.SetBinding(TabView.HeaderPanelContentAlignmentProperty, new Binding("HeaderPanelContentAlignment"));
            tabView.SetBinding(TabView.HeaderPanelIndentProperty, new Binding("HeaderPanelIndent"));
            tabView.SetBinding(TabView.IsHeaderPanelShadowVisibleProperty, new Binding("ShowToolBarCustom"));
            tabView.SetBinding(TabView.IsSelectedItemIndicatorVisibleProperty, new Binding("IsSelectedItemIndicatorVisible"));
            tabView.SetBinding(TabView.ItemHeaderPaddingProperty, new Binding("ItemHeaderPadding"));
            tabView.SetValue(TabView.ItemHeaderTextDataMemberProperty, "Name");
            tabView.ItemTemplate = caseDetailsDataTemplateSelector;
            tabView.SetBinding(TabView.ItemsSourceProperty, new Binding("CasesDetailsItemTabView"));
            tabView.SetBinding(TabView.SelectedItemHeaderTextColorProperty, new Binding("SelectedItemHeaderTextColor"));
            tabView.SetBinding(TabView.SelectedItemIndexProperty, new Binding("TabSelectedIndex", BindingMode.TwoWay));
            tabView.SetValue(TabView.SwipeEnabledProperty, true);
            headerGrid.Children.Add(tabView);

            var headerBackground = new Grid
            {
                BackgroundColor = Color.White,
                HeightRequest = 56
            };
            Grid.SetRow(headerBackground, 0);
            Grid.SetColumn(headerBackground, 0);
            Grid.SetColumnSpan(headerBackground, 2);
            headerGrid.Children.Add(headerBackground);

            var backButtonLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Background = new LinearGradientBrush
                {
                    EndPoint = new Point(1, 0),
                    GradientStops =
                    {
                        new GradientStop { Offset = 0.1f, Color = Color.White },
                        new GradientStop { Offset = 0.75f, Color = Color.White },
                        new GradientStop { Offset = 1f, Color = new Color(1, 1, 1, 0) }
                    }
                }
            };
            Grid.SetRow(backButtonLayout, 0);
            Grid.SetColumn(backButtonLayout, 0);

            var goBackButtonSf = new SfButton { HorizontalOptions = LayoutOptions.Center };
            Grid.SetColumn(goBackButtonSf, 0);
            goBackButtonSf.SetValue(SfButton.PaddingProperty, new Thickness(8, 6, 0, 0));
            goBackButtonSf.SetBinding(SfButton.CommandProperty, new Binding("BindingContext.BackButtonCommand", source: this));
            goBackButtonSf.SetValue(SfButton.HorizontalTextAlignmentProperty, TextAlignment.Center);
            goBackButtonSf.Style = (Style)Application.Current.Resources["SfButtonBackArrowNavigationStyle"];
            backButtonLayout.Children.Add(goBackButtonSf);
            headerGrid.Children.Add(backButtonLayout);

            var tabHeaderLoader = new CasesDetailsTabHeaderTemplateLoader { root = this };
            var tabHeaderTemplate = new DataTemplate(tabHeaderLoader.LoadDataTemplate);
            var itemsCollectionView = new CollectionView
            {
                BackgroundColor = Color.White,
                HeightRequest = 56,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            Grid.SetRow(itemsCollectionView, 0);
            Grid.SetColumn(itemsCollectionView, 1);
            itemsCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("CasesDetailsItemTabView"));
            tabHeaderLoader.parentValues = new object[] { tabHeaderTemplate, itemsCollectionView, headerGrid, content, this };
            itemsCollectionView.ItemTemplate = tabHeaderTemplate;
            itemsCollectionView.ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Horizontal);
            headerGrid.Children.Add(itemsCollectionView);
            content.Children.Add(headerGrid);

            var drawerGrid = new Grid
            {
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0
            };
            drawerGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDrawerOpened", BindingMode.TwoWay));

            var drawerOverlay = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(drawerOverlay, 0);
            drawerOverlay.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.HideMenuCommand", source: this));
            drawerGrid.Children.Add(drawerOverlay);

            var shadowUp = new ShadowUp();
            Grid.SetRow(shadowUp, 1);
            drawerGrid.Children.Add(shadowUp);

            var menuContainer = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, -1),
                BackgroundColor = (Color)Application.Current.Resources["AccentColor"],
                Spacing = 0,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(menuContainer, 2);

            var menuHandle = new BoxView
            {
                BackgroundColor = (Color)Application.Current.Resources["WkLightBlue2"],
                CornerRadius = new CornerRadius(4),
                HeightRequest = 4,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 64
            };
            menuLayout.Children.Add(menuHandle);
            menuContainer.Children.Add(menuLayout);

            var iconStyle = (Style)Application.Current.Resources["WkContextualMenuIconFontWhiteStyle"];
            var regularTextStyle = (Style)Application.Current.Resources["WkContextualMenuRegular16WhiteStyle"];

            var caseReferenceGrid = new Grid
            {
                Margin = new Thickness(16),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(20) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 8
            };
            var caseReferenceIcon = new Label
            {
                Style = iconStyle,
                Text = "\uebbc"
            };
            Grid.SetColumn(caseReferenceIcon, 0);
            caseReferenceGrid.Children.Add(caseReferenceIcon);
            var caseReferenceLabel = new Label
            {
                Style = (Style)Application.Current.Resources["WkContextualMenuMedium16WhiteStyle"]
            };
            Grid.SetColumn(caseReferenceLabel, 1);
            caseReferenceLabel.SetBinding(Label.TextProperty, new Binding("SelectedCase.ReferenceName"));
            caseReferenceGrid.Children.Add(caseReferenceLabel);
            menuContainer.Children.Add(caseReferenceGrid);

            var separator = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = Color.White
            };
            menuContainer.Children.Add(separator);

            var menuItemsGrid = new Grid
            {
                Margin = new Thickness(16),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0
            };

            var openCaseItem = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(20) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 8,
                HeightRequest = 44
            };
            Grid.SetRow(openCaseItem, 0);
            openCaseItem.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.GotoCaseCommand", source: this));
            openCaseItem.Children.Add(new Label
            {
                Style = iconStyle,
                Text = "\uebbc"
            });
            var openCaseLabel = new Label
            {
                Style = regularTextStyle,
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.OpenCase" }).ProvideValue(null)
            };
            Grid.SetColumn(openCaseLabel, 1);
            openCaseItem.Children.Add(openCaseLabel);
            menuItemsGrid.Children.Add(openCaseItem);

            var caseDetailsItem = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(20) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 8,
                HeightRequest = 44
            };
            Grid.SetRow(caseDetailsItem, 1);
            caseDetailsItem.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.GotoDetailsCommand", source: this));
            caseDetailsItem.Children.Add(new Label
            {
                Style = iconStyle,
                Text = "\uebf5"
            });
            var caseDetailsLabel = new Label
            {
                Style = regularTextStyle,
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.CaseDetails" }).ProvideValue(null)
            };
            Grid.SetColumn(caseDetailsLabel, 1);
            caseDetailsItem.Children.Add(caseDetailsLabel);
            menuItemsGrid.Children.Add(caseDetailsItem);

            var linkedCasesItem = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(20) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 8,
                HeightRequest = 44
            };
            Grid.SetRow(linkedCasesItem, 2);
            linkedCasesItem.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.GotoSubCasesCommand", source: this));
            linkedCasesItem.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedCase.ContainsSubCases"));
            linkedCasesItem.Children.Add(new Label
            {
                IsVisible = true,
                Style = iconStyle,
                Text = ""
            });
            var linkedCasesLabel = new Label
            {
                Style = regularTextStyle,
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.ShowLinkedCases" }).ProvideValue(null)
            };
            Grid.SetColumn(linkedCasesLabel, 1);
            linkedCasesItem.Children.Add(linkedCasesLabel);
            menuItemsGrid.Children.Add(linkedCasesItem);

            menuContainer.Children.Add(menuItemsGrid);
            drawerGrid.Children.Add(menuContainer);
            content.Children.Add(drawerGrid);

            var loadingControl = new WKLoading();
            loadingControl.SetBinding(WKLoading.IsBusyProperty, new Binding("IsSpinnerVisible"));
            content.Children.Add(loadingControl);

            var popupNotAuthorized = new PopupNotAuthorized();
            popupNotAuthorized.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOpenedNotAuthorized", BindingMode.TwoWay));
            content.Children.Add(popupNotAuthorized);

            Content = content;
        }
    }
}
