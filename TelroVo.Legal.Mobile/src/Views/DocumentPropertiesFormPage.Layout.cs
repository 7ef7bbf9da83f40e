/*
 * Builds the document properties form entirely in code: a navigation bar, a scrollable form with
 * owner, title, case, path and description fields, and a save button, all bound by name to the
 * page's view model. When IsNotCheckedOut is false, the editable title is swapped for a disabled
 * copy, the save button is hidden, the pickers leave edit mode and the description is disabled.
 * The loading overlay shows while the owner or case selector is open, the spinner is visible, or
 * the view model is busy.
 */
#nullable enable

using System;
using DevExpress.XamarinForms.Editors;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls.Forms;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CoreControls = TelroVo.Core.Mobile.Abstractions.Controls;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class DocumentPropertiesFormPage : WKContentPageBase
    {
        #region Fields

        /// <summary>
        /// Binding source for the scroll behavior, which reads the page's BindingContext.
        /// </summary>
        private DocumentPropertiesFormPage PageRoot = null!;

        #endregion

        #region Layout

        /// <summary>
        /// Builds the layout in code, so the order of Children.Add matters: the loading overlay is
        /// added after the content grid and therefore draws on top of it.
        /// </summary>
        private void InitializeComponent()
        {
            PageRoot = this;

            Shell.SetNavBarHasShadow(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);

            Resources.Add("TasksDeadlinesItemStyle", new Style(typeof(ItemsView)) { ApplyToDerivedTypes = true });

            var booleanNegationConverter = GetResource<IValueConverter>("BooleanNegationConverter");
            var formContentViewStyle = GetResource<Style>("WKRemoveFormSingleWKContentViewBaseStyle");

            var rootGrid = new Grid();
            rootGrid.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsSpinnerVisible", converter: booleanNegationConverter));

            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = 56 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0
            };
            contentGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: booleanNegationConverter));

            // Navigation bar
            var navigationBar = new NavigationBar
            {
                Title = Translate("Document.DocumentProperties")
            };
            Grid.SetRow(navigationBar, 0);
            navigationBar.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(16, 0, 0, 0));
            navigationBar.SetBinding(NavigationBar.BackButtonCommandProperty, new Binding("BackButtonCommand"));
            navigationBar.SetValue(NavigationBar.HiddenBackButtonProperty, false);
            navigationBar.SetValue(NavigationBar.IsAvatarVisibleProperty, false);
            navigationBar.SetValue(NavigationBar.IsLogoVisibleProperty, false);
            navigationBar.SetValue(NavigationBar.IsRightButtonVisibleProperty, false);
            navigationBar.SetValue(NavigationBar.StyleTitleProperty, GetResource<object>("ToolbarTitleLabelStyle"));
            contentGrid.Children.Add(navigationBar);

            // Scrollable form
            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scrollView, 1);
            Grid.SetRowSpan(scrollView, 2);

            var scrollToItemBehavior = new ScrollToItemBehavior();
            scrollToItemBehavior.SetBinding(ScrollToItemBehavior.SelectedKeyProperty, new Binding("BindingContext.SelectedScrollKey", source: PageRoot));
            scrollView.Behaviors.Add(scrollToItemBehavior);

            var scrollGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 10 }
                },
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var formStack = new StackLayout
            {
                Margin = new Thickness(16, 20, 16, 0),
                Spacing = 8
            };
            Grid.SetRow(formStack, 0);
            Grid.SetRowSpan(formStack, 2);

            // Checked out warning
            var checkedOutStack = new StackLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 8, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            checkedOutStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotCheckedOut", converter: booleanNegationConverter));

            var checkedOutIcon = new Label
            {
                Margin = new Thickness(0, 2, 8, 0),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = GetResource<Style>("WkSymbolLabelStyle"),
                Text = "\uE426",
                TextColor = GetResource<Color>("CautionColor"),
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 20
            };
            checkedOutStack.Children.Add(checkedOutIcon);

            var checkedOutMessage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MaxLines = 5,
                Style = GetResource<Style>("WkItemCaseOverviewRegular14GrayStyle"),
                Text = Translate("Document.CheckedOutMessage"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            checkedOutStack.Children.Add(checkedOutMessage);
            formStack.Children.Add(checkedOutStack);

            // Owner
            var ownerComboBox = new OfficeMemberComboBox
            {
                Title = Translate("Appointment.Owner")
            };
            ownerComboBox.SetValue(OfficeMemberComboBox.EditBaseAutomationIdProperty, "DocumentPropertiesForm_Owner");
            ownerComboBox.SetBinding(OfficeMemberComboBox.ErrorMessageProperty, new Binding("ErrorOwnerMessage", BindingMode.TwoWay));
            ownerComboBox.SetValue(OfficeMemberComboBox.IdSelectorProperty, "TaskForm_OfficeMember");
            ownerComboBox.SetBinding(OfficeMemberComboBox.IsEditedModeProperty, new Binding("IsNotCheckedOut"));
            ownerComboBox.SetBinding(OfficeMemberComboBox.IsRequiredProperty, new Binding("IsNotCheckedOut"));
            ownerComboBox.SetBinding(OfficeMemberComboBox.IsSearchPageOpenProperty, new Binding("IsOwenerSelectorPageOpen", BindingMode.TwoWay));
            ownerComboBox.Style = formContentViewStyle;
            ownerComboBox.SetBinding(OfficeMemberComboBox.ValueProperty, new Binding("OwnerComboBoxSelection"));
            formStack.Children.Add(ownerComboBox);

            // Title
            var titleGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var titleEdit = new FormItemTextEdit();
            titleEdit.SetBinding(FormItemBase.DataFieldProperty, new Binding("TitleObject", BindingMode.TwoWay));
            titleEdit.SetValue(FormItemEditBase<TextEdit>.EditBaseAutomationIdProperty, "DocumentPropertiesForm_Title_IsNotCheckedOut");
            titleEdit.SetBinding(FormItemEditBase<TextEdit>.IsReadOnlyProperty, new Binding("IsTitleReadOnly"));
            titleEdit.SetBinding(FormItemBase.IsRequiredMarkVisibleProperty, new Binding("IsTitleRequired"));
            titleEdit.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotCheckedOut"));
            titleEdit.SetBinding(FormItemBase.LabelProperty, new Binding("TitleLabel"));
            titleEdit.SetBinding(FormItemBase.ValueProperty, new Binding("TitleObject", BindingMode.TwoWay));
            titleGrid.Children.Add(titleEdit);

            var checkedOutTitleEdit = new FormItemTextEdit();
            ((FormItemEditBase<TextEdit>)checkedOutTitleEdit).BackgroundColor = GetResource<Color>("WkGray3");
            checkedOutTitleEdit.SetBinding(FormItemBase.DataFieldProperty, new Binding("TitleObject", BindingMode.TwoWay));
            checkedOutTitleEdit.SetValue(FormItemEditBase<TextEdit>.EditBaseAutomationIdProperty, "DocumentPropertiesForm_Title_IsCheckedOut");
            checkedOutTitleEdit.IsEnabled = false;
            checkedOutTitleEdit.SetBinding(FormItemEditBase<TextEdit>.IsReadOnlyProperty, new Binding("IsNotCheckedOut", converter: booleanNegationConverter));
            checkedOutTitleEdit.SetBinding(FormItemBase.IsRequiredMarkVisibleProperty, new Binding("IsNotCheckedOut"));
            checkedOutTitleEdit.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotCheckedOut", converter: booleanNegationConverter));
            ((FormItemBase)checkedOutTitleEdit).Label = Translate("Document.Title");
            checkedOutTitleEdit.Opacity = 1;
            checkedOutTitleEdit.SetBinding(FormItemBase.ValueProperty, new Binding("TitleObject", BindingMode.TwoWay));
            titleGrid.Children.Add(checkedOutTitleEdit);

            var extensionLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 0),
                MaxLines = 1,
                Style = GetResource<Style>("WkItemCaseOverviewRegular14BlackStyle"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(extensionLabel, 1);
            extensionLabel.SetBinding(Label.TextProperty, new Binding("Extension"));
            titleGrid.Children.Add(extensionLabel);
            formStack.Children.Add(titleGrid);

            // Case
            var caseComboBox = new CaseComboBox
            {
                Title = Translate("Appointment.Case")
            };
            caseComboBox.SetValue(CaseComboBox.EditBaseAutomationIdProperty, "DocumentPropertiesForm_Case");
            caseComboBox.SetBinding(CaseComboBox.ErrorMessageProperty, new Binding("ErrorCaseMessage", BindingMode.TwoWay));
            caseComboBox.SetValue(CaseComboBox.IdSelectorProperty, "TaskForm_Case");
            caseComboBox.SetBinding(CaseComboBox.IsEditedModeProperty, new Binding("IsNotCheckedOut"));
            caseComboBox.SetBinding(CaseComboBox.IsRequiredProperty, new Binding("IsNotCheckedOut"));
            caseComboBox.SetBinding(CaseComboBox.IsSearchPageOpenProperty, new Binding("IsCaseSelectorPageOpen", BindingMode.TwoWay));
            caseComboBox.Style = formContentViewStyle;
            caseComboBox.SetBinding(CaseComboBox.ValueProperty, new Binding("CaseComboBoxSelection", BindingMode.TwoWay));
            formStack.Children.Add(caseComboBox);

            // Path
            var pathComboBox = new PathComboBox
            {
                Title = Translate("Document.Path"),
                BackLabel = Translate("FolderAndDocumentSelector.BackDocumentProperties")
            };
            pathComboBox.SetBinding(PathComboBox.ErrorMessageProperty, new Binding("ErrorPathMessage", BindingMode.TwoWay));
            pathComboBox.SetValue(PathComboBox.IdSelectorProperty, "DocumentPropertiesForm_Path");
            pathComboBox.SetBinding(PathComboBox.IsRequiredProperty, new Binding("IsNotCheckedOut"));
            pathComboBox.SetBinding(PathComboBox.IsSearchPageOpenProperty, new Binding("IsPathSelectorPageOpen", BindingMode.TwoWay));
            pathComboBox.SetBinding(PathComboBox.PathCaseProperty, new Binding("CaseComboBoxSelection.Selected"));
            pathComboBox.PlaceholderText = Translate("PartecipantSelector.SelectCasePlaceholder");
            pathComboBox.Style = formContentViewStyle;
            pathComboBox.SetBinding(PathComboBox.ValueProperty, new Binding("PathComboBoxSelection"));
            pathComboBox.SetBinding(PathComboBox.IsEditedModeProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                Bindings =
                {
                    new Binding("CaseComboBoxSelection.Selected", converter: GetResource<IValueConverter>("IsNotNullOrEmptyConverter")),
                    new Binding("IsNotCheckedOut")
                }
            });
            formStack.Children.Add(pathComboBox);

            // Description
            var descriptionEdit = new MultiLineEdit
            {
                Title = Translate("Appointment.Description")
            };
            descriptionEdit.SetValue(MultiLineEdit.EditBaseAutomationIdProperty, "DocumentPropertiesForm_Description");
            descriptionEdit.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsNotCheckedOut"));
            descriptionEdit.Style = formContentViewStyle;
            descriptionEdit.SetBinding(MultiLineEdit.ValueProperty, new Binding("Description", BindingMode.TwoWay));
            formStack.Children.Add(descriptionEdit);

            scrollGrid.Children.Add(formStack);

            var shadowUp = new ShadowUp();
            Grid.SetRow(shadowUp, 1);
            scrollGrid.Children.Add(shadowUp);

            scrollView.Content = scrollGrid;
            contentGrid.Children.Add(scrollView);

            var shadowDown = new ShadowDown();
            Grid.SetRow(shadowDown, 1);
            contentGrid.Children.Add(shadowDown);

            // Save button
            var saveButton = new WKButton
            {
                ButtonLoadingTitle = Translate("Document.SavingProperties"),
                ButtonTitle = Translate("Document.SaveProperties"),
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(saveButton, 3);
            saveButton.SetValue(WKButton.ButtonAutomationIdProperty, "ActionMenu_Document_SaveProperties");
            saveButton.SetBinding(WKButton.ButtonCommandProperty, new Binding("SaveCommand"));
            saveButton.SetBinding(WKButton.IsLoadingProperty, new Binding("IsLoadingButton"));
            saveButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotCheckedOut"));
            contentGrid.Children.Add(saveButton);

            rootGrid.Children.Add(contentGrid);

            // Loading overlay
            var loading = new CoreControls.WKLoading();
            loading.SetBinding(CoreControls.WKLoading.IsBusyProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
                Bindings =
                {
                    new Binding("IsOwenerSelectorPageOpen"),
                    new Binding("IsCaseSelectorPageOpen"),
                    new Binding("IsSpinnerVisible"),
                    new Binding("IsBusy")
                }
            });
            rootGrid.Children.Add(loading);

            Content = rootGrid;
        }

        #endregion

        #region Helpers

        private T GetResource<T>(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return (T)value;

            // Page-level resources win over application resources with the same key; a key missing
            // from both throws instead of returning a default, and a value of the wrong type fails
            // the cast.
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // A new TranslateExtension is evaluated on each call, so the caller receives a fixed
            // string and not a binding.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null!);
        }

        #endregion
    }
}
