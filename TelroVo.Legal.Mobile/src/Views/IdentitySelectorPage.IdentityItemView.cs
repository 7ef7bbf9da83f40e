/*
 * Builds in code the view for one identity in the selector list. It is a four-row, two-column grid
 * whose children bind to the item set as BindingContext, with styles taken from FindResource and
 * fixed texts from Translate. Tapping the grid runs the page view model's SelectedItemCommand and
 * passes the item itself. The address and VAT rows each hold two labels in one cell, shown by
 * opposite converters, so either the value or a placeholder appears.
 */
using Microsoft.Extensions.Logging;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class IdentitySelectorPage : BaseSearchPage
    {
        /// <summary>
        /// Each call returns a new, unshared tree of controls. Bindings without an explicit source
        /// resolve against whatever item is set as the grid's BindingContext.
        /// </summary>
        private View CreateIdentityItemView()
        {
            // The star columns split the width left after the 8-unit spacing 0.7 to 0.3. For
            // example, a width of 408 leaves 400, which gives 280 for the card and 120 for the
            // code and badge.
            var itemGrid = new Grid
            {
                Padding = new Thickness(0, 12, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
                },
                ColumnSpacing = 8,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 4
            };
            // The source is the page, so the path goes through the page's BindingContext (the view
            // model) rather than through the item, which is where the command is looked up.
            itemGrid.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.SelectedItemCommand", source: this));
            // The path "." passes the whole item object as the command parameter.
            itemGrid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

            var separator = new BoxView
            {
                Margin = new Thickness(0, 0, 0, 8),
                Style = FindResource<Style>("HorizontalSeparatorStyle")
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 2);
            // The separator is hidden when IsFirstItem is true, so lines appear only between items
            // and not above the first one.
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFirstItem", converter: FindResource<IValueConverter>("BooleanNegationConverter")));
            itemGrid.Children.Add(separator);

            var identityCard = new IdentityCardView();
            Grid.SetRow(identityCard, 1);
            Grid.SetColumn(identityCard, 0);
            // Styles are set once with SetValue. Name parts and colour are bound, so they follow
            // each item.
            identityCard.SetValue(IdentityCardView.AvatarStyleProperty, FindResource<object>("AvatarViewSize16Style"));
            identityCard.SetBinding(IdentityCardView.ColorHexProperty, "ColorHex");
            identityCard.SetValue(IdentityCardView.FirstMiddleNameStyleProperty, FindResource<object>("WkDetailsGeneralNameRegular14BlackSpanStyle"));
            identityCard.SetBinding(IdentityCardView.FirstNameProperty, "FirstName");
            identityCard.SetBinding(IdentityCardView.IdentityTypeProperty, "IdentityType");
            identityCard.SetBinding(IdentityCardView.InitialsProperty, "Initials");
            identityCard.SetBinding(IdentityCardView.LastNameProperty, "LastName");
            identityCard.SetValue(IdentityCardView.LastNameStyleProperty, FindResource<object>("WkDetailsGeneralLastnameMedium14BlackSpanStyle"));
            identityCard.SetBinding(IdentityCardView.MiddleNameProperty, "MiddleName");
            itemGrid.Children.Add(identityCard);

            var codeLabel = new Label
            {
                FontFamily = "FI-Regular",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Xamarin.Forms.Color.FromHex("#474747"),
                VerticalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(codeLabel, 1);
            Grid.SetColumn(codeLabel, 1);
            // The code label is hidden when Code is null or empty. TailTruncation keeps a long
            // code inside the narrow right column.
            codeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Code", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            codeLabel.SetBinding(Label.TextProperty, "Code");
            itemGrid.Children.Add(codeLabel);

            var addressLabel = new Label
            {
                Style = FindResource<Style>("WkCaseSelectorLabelRegular12GrayStyle")
            };
            Grid.SetRow(addressLabel, 2);
            Grid.SetColumn(addressLabel, 0);
            Grid.SetColumnSpan(addressLabel, 2);
            // This label and noAddressLabel share row 2 across both columns. Their visibility
            // comes from the opposite converters on FullOfficialAddress, so only one of them
            // shows.
            addressLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("FullOfficialAddress", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            addressLabel.SetBinding(Label.TextProperty, "FullOfficialAddress");
            itemGrid.Children.Add(addressLabel);

            var noAddressLabel = new Label
            {
                Style = FindResource<Style>("WkCaseSelectorLabelItalic12GrayStyle"),
                Text = Translate("IdentitySelector.Mobile.NoFullOfficialAddress")
            };
            Grid.SetRow(noAddressLabel, 2);
            Grid.SetColumn(noAddressLabel, 0);
            Grid.SetColumnSpan(noAddressLabel, 2);
            // This placeholder text is translated once when the view is built and is not bound.
            // Only its visibility depends on the item.
            noAddressLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("FullOfficialAddress", converter: FindResource<IValueConverter>("IsNullOrEmptyConverter")));
            itemGrid.Children.Add(noAddressLabel);

            var vatNumberLabel = new Label
            {
                Style = FindResource<Style>("WkCaseSelectorLabelRegular12GrayStyle")
            };
            Grid.SetRow(vatNumberLabel, 3);
            Grid.SetColumn(vatNumberLabel, 0);
            // The VAT label takes only column 0, so it does not overlap the office badge in column
            // 1 of the same row.
            vatNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("VatNumber", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            vatNumberLabel.SetBinding(Label.TextProperty, "VatNumber");
            itemGrid.Children.Add(vatNumberLabel);

            var noVatNumberLabel = new Label
            {
                Style = FindResource<Style>("WkCaseSelectorLabelItalic12GrayStyle"),
                Text = Translate("IdentitySelector.Mobile.NoVatNumber")
            };
            Grid.SetRow(noVatNumberLabel, 3);
            Grid.SetColumn(noVatNumberLabel, 0);
            // This placeholder mirrors the address pair: it is shown only when VatNumber is null
            // or empty.
            noVatNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("VatNumber", converter: FindResource<IValueConverter>("IsNullOrEmptyConverter")));
            itemGrid.Children.Add(noVatNumberLabel);

            var officeLabel = new Label
            {
                Margin = new Thickness(0),
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = FindResource<Style>("WkItemCaseOverviewMedium11WhiteStyle"),
                Text = Translate("IdentitySelector.Mobile.Office"),
                TextColor = Xamarin.Forms.Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };

            // The badge is pinned to the bottom-right of its cell at a fixed height of 16. Its
            // padding is horizontal only, so the label is centered vertically inside it.
            var officeBadge = new Frame
            {
                Padding = new Thickness(8, 0, 8, 0),
                BackgroundColor = Xamarin.Forms.Color.FromHex("#EDEDED"),
                HeightRequest = 16,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Content = officeLabel
            };
            Grid.SetRow(officeBadge, 3);
            Grid.SetColumn(officeBadge, 1);
            // This binding has no converter, so IsOfficeMember is expected to hold a boolean
            // value.
            officeBadge.SetBinding(VisualElement.IsVisibleProperty, "IsOfficeMember");
            itemGrid.Children.Add(officeBadge);

            return itemGrid;
        }

        /// <summary>
        /// Looks in the page's own dictionary first, then falls back to the application dictionary.
        /// A key found in neither fails at the application lookup instead of returning default. A
        /// value of another type fails at the cast.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Calls the markup extension's ProvideValue directly with a null service provider and
        /// casts the result to string, so the extension must work without one.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
