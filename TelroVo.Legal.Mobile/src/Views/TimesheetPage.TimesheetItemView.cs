/*
 * Builds, in code, the view for one timesheet entry in the page's list: a separator, an optional
 * case reference, the description with a not-reviewed warning, and a details row with the owner's
 * avatar, the recording date, the duration and the financial amounts. Styles and converters are
 * looked up by key, first in the page's resources and then in the application's. Item fields bind
 * to the entry's own binding context, while the commands and the currency sign bind through
 * PageRoot to the page's view model. Tapping the row runs the edit command, and the menu button
 * opens the item menu; both pass the entry itself as the parameter.
 */
using System;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class TimesheetPage : WKContentPageBase
    {
        /// <summary>
        /// Claim value attached to the separator, currency and amount labels, whose visibility
        /// binds to AuthorizationManager.IsVisibleProperty instead of the plain IsVisible property.
        /// </summary>
        private const string FinancialDataClaim = "TimesheeetViewFinancialData";

        /// <summary>
        /// Searches the page's Resources first and falls back to the application's; returns null
        /// when neither holds the key or Application.Current is null. Callers cast the result
        /// directly, so a missing AccentColor would make the (Color) unbox throw, whereas missing
        /// styles or converters just become null.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            // Needed for definite assignment: when Resources is null, the && short-circuits and
            // the out variable is never written.
            value = null;
            Application.Current?.Resources?.TryGetValue(key, out value);
            return value;
        }

        private View CreateTimesheetItemView()
        {
            // The converters are resolved once per call and shared by every binding below.
            var booleanNegationConverter = (IValueConverter)FindTemplateResource("BooleanNegationConverter");
            var isNotNullOrEmptyConverter = (IValueConverter)FindTemplateResource("IsNotNullOrEmptyConverter");
            var isNullOrEmptyConverter = (IValueConverter)FindTemplateResource("IsNullOrEmptyConverter");

            var root = new StackLayout
            {
                Padding = new Thickness(16, 0, 16, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };

            var separator = new BoxView();
            // Hidden on the first item, so only the gaps between entries get a line and none sits
            // above the list.
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFirstItem", converter: booleanNegationConverter));
            separator.Style = (Style)FindTemplateResource("HorizontalSeparatorStyle");
            root.Children.Add(separator);

            var itemGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 0, 12),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0
            };

            // Placed in row 0 by default; its 12-unit top margin separates it from the separator.
            var caseLabel = new Label { Margin = new Thickness(0, 12, 0, 4) };
            caseLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Case", converter: isNotNullOrEmptyConverter));
            caseLabel.Style = (Style)FindTemplateResource("WkCaseOverviewRegular12GrayStyle");
            caseLabel.SetBinding(Label.TextProperty, new Binding("Case.ReferenceName"));
            itemGrid.Children.Add(caseLabel);

            var noCaseSpacer = new StackLayout { HeightRequest = 12 };
            Grid.SetRow(noCaseSpacer, 1);
            // Shown exactly when the case label is hidden, so rows without a case keep the same
            // 12-unit top gap; both rows are Auto and collapse when their content is invisible.
            noCaseSpacer.SetBinding(VisualElement.IsVisibleProperty, new Binding("Case", converter: isNullOrEmptyConverter));
            noCaseSpacer.Spacing = 0;
            itemGrid.Children.Add(noCaseSpacer);

            // Two Auto columns keep the warning icon directly after the description text instead
            // of pushing it to the far edge.
            var descriptionGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 8),
                ColumnSpacing = 4,
                HorizontalOptions = LayoutOptions.Fill,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(descriptionGrid, 2);

            var descriptionLabel = new Label { HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(descriptionLabel, 0);
            descriptionLabel.Style = (Style)FindTemplateResource("WkItemCaseOverviewRegular14BlackStyle");
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            descriptionGrid.Children.Add(descriptionLabel);

            var notReviewedIcon = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
            Grid.SetColumn(notReviewedIcon, 1);
            // The warning icon appears only while IsReviewed is false.
            notReviewedIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsReviewed", converter: booleanNegationConverter));
            notReviewedIcon.Style = (Style)FindTemplateResource("WarningIconStyle");
            descriptionGrid.Children.Add(notReviewedIcon);

            itemGrid.Children.Add(descriptionGrid);

            // The avatar goes to column 0 and the date to column 1, and column 2 is an empty Star
            // filler, so the amounts in column 3 are pushed to the right edge.
            var detailsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(detailsGrid, 3);

            var ownerAvatar = new AvatarView();
            ownerAvatar.Style = (Style)FindTemplateResource("AvatarViewSize16Style");
            ownerAvatar.SetBinding(AvatarView.TextProperty, new Binding("OwnerInitials"));
            ownerAvatar.VerticalOptions = LayoutOptions.Center;
            ownerAvatar.SetBinding(AvatarView.ColorProperty, new Binding("OwnerColorHex"));
            detailsGrid.Children.Add(ownerAvatar);

            var recordingDateLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
            Grid.SetColumn(recordingDateLabel, 1);
            // Visibility depends on RecordingDateTime, while the displayed text comes from
            // RecordingDateTimeLine.
            recordingDateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("RecordingDateTime", converter: isNotNullOrEmptyConverter));
            recordingDateLabel.Style = (Style)FindTemplateResource("WkItemCaseOverviewRegular12GrayStyle");
            recordingDateLabel.SetBinding(Label.TextProperty, new Binding("RecordingDateTimeLine"));
            recordingDateLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            detailsGrid.Children.Add(recordingDateLabel);

            var amountsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(amountsLayout, 3);

            var durationLabel = new Label();
            durationLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Duration", converter: isNotNullOrEmptyConverter));
            durationLabel.Style = (Style)FindTemplateResource("WkItemCaseOverviewMedium14BlackStyle");
            durationLabel.SetBinding(Label.TextProperty, new Binding("FormattedDuration"));
            amountsLayout.Children.Add(durationLabel);

            var amountSeparatorLabel = new Label();
            amountSeparatorLabel.SetValue(AuthorizationManager.ClaimProperty, FinancialDataClaim);
            amountSeparatorLabel.HorizontalTextAlignment = TextAlignment.Center;
            amountSeparatorLabel.Style = (Style)FindTemplateResource("WkItemCaseOverviewMedium14BlackStyle");
            amountSeparatorLabel.Text = " | ";
            amountSeparatorLabel.VerticalTextAlignment = TextAlignment.Center;
            // The " | " separator needs both values: ConditionType All requires every inner
            // binding to be true. For example, with a duration but a null TotalAmount, only the
            // duration shows and no separator is left dangling.
            var amountSeparatorVisibility = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
            };
            amountSeparatorVisibility.Bindings.Add(new Binding("TotalAmount", converter: isNotNullOrEmptyConverter));
            amountSeparatorVisibility.Bindings.Add(new Binding("Duration", converter: isNotNullOrEmptyConverter));
            amountSeparatorLabel.SetBinding(AuthorizationManager.IsVisibleProperty, amountSeparatorVisibility);
            amountsLayout.Children.Add(amountSeparatorLabel);

            var currencyLabel = new Label();
            currencyLabel.SetValue(AuthorizationManager.ClaimProperty, FinancialDataClaim);
            currencyLabel.SetBinding(AuthorizationManager.IsVisibleProperty, new Binding("TotalAmount", converter: isNotNullOrEmptyConverter));
            currencyLabel.Style = (Style)FindTemplateResource("WkItemCaseOverviewMedium14BlackStyle");
            // The currency sign comes from the current user on the page's view model, not from the
            // entry, so every item shows the same sign.
            currencyLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.IdentityService.User.CurrencySign", source: PageRoot));
            amountsLayout.Children.Add(currencyLabel);

            var totalAmountLabel = new Label();
            totalAmountLabel.SetValue(AuthorizationManager.ClaimProperty, FinancialDataClaim);
            totalAmountLabel.SetBinding(AuthorizationManager.IsVisibleProperty, new Binding("TotalAmount", converter: isNotNullOrEmptyConverter));
            totalAmountLabel.Style = (Style)FindTemplateResource("WkItemCaseOverviewMedium14BlackStyle");
            totalAmountLabel.SetBinding(Label.TextProperty, new Binding("FormatTotalAmount"));
            amountsLayout.Children.Add(totalAmountLabel);

            detailsGrid.Children.Add(amountsLayout);
            itemGrid.Children.Add(detailsGrid);

            // This empty grid spans all four rows and both columns and is added after the content.
            // In a Grid, later children lie on top, so taps anywhere on the entry reach this
            // area's TouchEffect.
            var touchArea = new Grid();
            Grid.SetRow(touchArea, 0);
            Grid.SetRowSpan(touchArea, 4);
            Grid.SetColumn(touchArea, 0);
            Grid.SetColumnSpan(touchArea, 2);
            touchArea.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.GoToEditTimesheetCommand", source: PageRoot));
            // The binding path "." passes the entry's whole binding context as the command
            // parameter.
            touchArea.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            itemGrid.Children.Add(touchArea);

            // Added after the touch area so it sits above it in column 1 and receives its own taps
            // rather than triggering the edit command.
            var menuButton = new SfButton();
            Grid.SetRowSpan(menuButton, 4);
            Grid.SetColumn(menuButton, 1);
            menuButton.Margin = new Thickness(0, 0, 0, 2);
            // A fixed AutomationId lets UI automation find the menu button on each item.
            menuButton.AutomationId = "TimesheetPage_TimesheetItem_3DotsButton";
            // The transparent background lets the row show through behind the glyph.
            menuButton.SetValue(SfButton.BackgroundColorProperty, Color.Transparent);
            menuButton.SetBinding(SfButton.CommandProperty, new Binding("BindingContext.OpenTimesheetMenuCommand", source: PageRoot));
            menuButton.SetBinding(SfButton.CommandParameterProperty, new Binding("."));
            menuButton.Style = (Style)FindTemplateResource("SfButtonCaseOverviewStyle");
            menuButton.SetValue(SfButton.TextProperty, "\uE415");
            // Unlike the other lookups, this cast unboxes a value type, so AccentColor must
            // resolve to a Color.
            menuButton.TextColor = (Color)FindTemplateResource("AccentColor");
            menuButton.VerticalOptions = LayoutOptions.Start;
            itemGrid.Children.Add(menuButton);

            root.Children.Add(itemGrid);
            // The root stack holds the separator above the item grid, so a hidden separator leaves
            // only the item's own padding.
            return root;
        }
    }
}
