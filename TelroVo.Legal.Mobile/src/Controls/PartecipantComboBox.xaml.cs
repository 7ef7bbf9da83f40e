/*
 * Builds the combo box's view in code. A header holds the title, the required marker and a
 * clear-all label. Below it, an editor grid enabled by IsEditedMode holds an error field, a chip
 * group listing Value's participants, and tap areas that run OpenSearchPageCommand.
 */
using DevExpress.XamarinForms.Editors;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls;

public partial class PartecipantComboBox : WKContentViewBase
{
    // The named elements of the view that InitializeComponent builds
    private PartecipantComboBox partecipantComboBox;
    private Label labelClearAll;
    private Grid gridEmptyListOpenPage;
    /// <summary>
    /// Shows each participant in Value as a chip, drawn by the selected-participant template.
    /// </summary>
    private SfChipGroup inputChipGroup;

    /// <summary>
    /// Builds the view in code; later bindings resolve through GetResource, so every style key must
    /// exist in application resources.
    /// </summary>
    private void InitializeComponent()
    {
        partecipantComboBox = this;

        var rootLayout = new StackLayout
        {
            Style = GetResource<Style>("WKFormSingleStackLayoutStyle")
        };

        var headerGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            },
            ColumnSpacing = 0
        };

        var titleLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0
        };
        Grid.SetColumn(titleLayout, 0);

        var titleLabel = new Label
        {
            Style = GetResource<Style>("WKFormSubjectLabelStyle")
        };
        titleLabel.SetBinding(Label.TextProperty, new Binding("Title", source: this));
        titleLayout.Children.Add(titleLabel);

        var requiredLabel = new Label();
        requiredLabel.SetBinding(IsVisibleProperty, new Binding("IsRequired", source: this));
        requiredLabel.Style = GetResource<Style>("WKFormMandateryLabelStyle");
        requiredLabel.Text = "*";

        var readOnlyTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding("IsEditedMode", source: this),
            Value = "false"
        };
        readOnlyTrigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = false });
        requiredLabel.Triggers.Add(readOnlyTrigger);
        titleLayout.Children.Add(requiredLabel);

        headerGrid.Children.Add(titleLayout);

        labelClearAll = new Label();
        Grid.SetColumn(labelClearAll, 1);
        labelClearAll.SetBinding(TouchEffect.CommandProperty, new Binding("UnselectedIdentityCommand", source: this));
        labelClearAll.HorizontalOptions = LayoutOptions.End;
        labelClearAll.HorizontalTextAlignment = TextAlignment.End;
        labelClearAll.Style = GetResource<Style>("WKFormClearAllLabelStyle");
        labelClearAll.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "General.ClearAll" }).ProvideValue(null);
        headerGrid.Children.Add(labelClearAll);

        rootLayout.Children.Add(headerGrid);

        var editorGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            }
        };
        editorGrid.SetBinding(IsEnabledProperty, new Binding("IsEditedMode", source: this));
        editorGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var errorEdit = new TextEdit
        {
            ClearIconVisibility = IconVisibility.Auto
        };
        Grid.SetColumn(errorEdit, 0);
        Grid.SetColumnSpan(errorEdit, 2);
        errorEdit.SetBinding(EditBase.ErrorTextProperty, new Binding("ErrorMessage", source: this));
        errorEdit.SetBinding(EditBase.HasErrorProperty, new Binding("ErrorMessage", converter: GetResource<IValueConverter>("IsNotNullOrEmptyConverter"), source: this));
        errorEdit.IsErrorIconVisible = false;
        errorEdit.MinimumHeightRequest = 40;
        errorEdit.Style = GetResource<Style>("WKFormTextEditStyle");
        errorEdit.VerticalOptions = LayoutOptions.EndAndExpand;
        editorGrid.Children.Add(errorEdit);

        var inputEdit = new TextEdit
        {
            Margin = new Thickness(0, 8, 0, 0),
            BorderThickness = 0,
            ClearIconVisibility = IconVisibility.Never,
            FocusedBorderThickness = 0,
            IsEnabled = false,
            IsEndIconVisible = true,
            Style = GetResource<Style>("WKFormTextEditStyle"),
            VerticalOptions = LayoutOptions.StartAndExpand
        };

        var chipLayout = new FlexLayout
        {
            AlignContent = FlexAlignContent.Start,
            AlignItems = FlexAlignItems.End,
            Direction = FlexDirection.Row,
            FlowDirection = FlowDirection.LeftToRight,
            HorizontalOptions = LayoutOptions.Start,
            JustifyContent = FlexJustify.Start,
            VerticalOptions = LayoutOptions.Start,
            Wrap = FlexWrap.Wrap
        };

        inputChipGroup = new SfChipGroup
        {
            Padding = new Thickness(0, 0, 0, 10),
            ChipBackgroundColor = Color.FromRgb(237, 237, 237),
            ChipPadding = new Thickness(0, 8, 8, 0),
            IsClippedToBounds = true,
            ItemHeight = 36
        };
        Grid.SetRow(inputChipGroup, 0);
        inputChipGroup.SetBinding(SfChipGroup.ItemsSourceProperty, new Binding("Value", source: this));
        inputChipGroup.ShowIcon = false;
        inputChipGroup.Type = SfChipsType.Input;
        inputChipGroup.VerticalOptions = LayoutOptions.Start;
        inputChipGroup.InputView = inputEdit;
        inputChipGroup.ItemTemplate = CreateSelectedPartecipantTemplate();
        inputChipGroup.ChipLayout = chipLayout;
        editorGrid.Children.Add(inputChipGroup);

        gridEmptyListOpenPage = new Grid();
        Grid.SetColumn(gridEmptyListOpenPage, 0);
        Grid.SetColumnSpan(gridEmptyListOpenPage, 2);
        gridEmptyListOpenPage.SetBinding(TouchEffect.CommandProperty, new Binding("OpenSearchPageCommand", source: this));
        gridEmptyListOpenPage.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
        gridEmptyListOpenPage.SetBinding(AutomationIdProperty, new Binding("EditBaseAutomationId", source: this));
        editorGrid.Children.Add(gridEmptyListOpenPage);

        var chevronLabel = new Label();
        Grid.SetColumn(chevronLabel, 1);
        chevronLabel.SetBinding(IsVisibleProperty, new Binding("IsEditedMode", source: this));
        chevronLabel.Style = GetResource<Style>("WkComboBoxChevronDownIcon");
        editorGrid.Children.Add(chevronLabel);

        var chevronTouchGrid = new Grid();
        Grid.SetColumn(chevronTouchGrid, 1);
        chevronTouchGrid.SetBinding(TouchEffect.CommandProperty, new Binding("OpenSearchPageCommand", source: this));
        chevronTouchGrid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
        chevronTouchGrid.SetBinding(IsVisibleProperty, new Binding("IsEditedMode", source: this));
        chevronTouchGrid.VerticalOptions = LayoutOptions.FillAndExpand;
        chevronTouchGrid.WidthRequest = 24;
        editorGrid.Children.Add(chevronTouchGrid);

        rootLayout.Children.Add(editorGrid);

        Content = rootLayout;
    }

    /// <summary>
    /// Throws if the key is missing or holds another type.
    /// </summary>
    private static T GetResource<T>(string key) => (T)Application.Current.Resources[key];
}
