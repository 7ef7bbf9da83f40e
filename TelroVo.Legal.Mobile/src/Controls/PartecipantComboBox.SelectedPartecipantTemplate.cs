/*
 * Builds, in code, the item template for a selected participant. Each item becomes a horizontal
 * row: an identity card bound to the item's member fields, then a remove control. The remove
 * control's command comes from this control's RemoveFilterCommand, and its parameter is the item
 * itself. Android and Windows show an image button, while iOS shows a label instead. Styles and
 * colours are looked up first in this view's resources, then in the application's.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class PartecipantComboBox : TelroVo.Core.Mobile.Abstractions.Views.WKContentViewBase
    {
        /// <summary>
        /// Shared by the button's font image and the iOS label, so both remove controls draw the
        /// same icon.
        /// </summary>
        private const string RemoveGlyph = "\uE3CD";
        private const string IconFontFamily = "ICO-Eldetec";

        private DataTemplate CreateSelectedPartecipantTemplate()
        {
            // Passing the factory method means each item gets its own new view tree rather than
            // sharing one instance.
            return new DataTemplate(CreateSelectedPartecipantView);
        }

        private object CreateSelectedPartecipantView()
        {
            var layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                IsClippedToBounds = false,
                Orientation = StackOrientation.Horizontal
            };

            // The negative left margin pulls the card 14 units left, toward the previous item.
            var identityCard = new IdentityCardView
            {
                Margin = new Thickness(-14, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            // GetStaticResource returns null when the key is missing at both levels, so a missing
            // style key leaves the default in place.
            identityCard.SetValue(IdentityCardView.AvatarStyleProperty, GetStaticResource("AvatarViewSize32Style"));
            identityCard.SetBinding(IdentityCardView.ColorHexProperty, new Binding("MemberColorHex"));
            identityCard.SetValue(IdentityCardView.FirstMiddleNameStyleProperty, GetStaticResource("WkDetailsGeneralNameRegular14BlackSpanStyle"));
            identityCard.SetBinding(IdentityCardView.FirstNameProperty, new Binding("MemberFirstName"));
            identityCard.SetBinding(IdentityCardView.InitialsProperty, new Binding("MemberInitials"));
            identityCard.SetBinding(IdentityCardView.LastNameProperty, new Binding("MemberLastName"));
            identityCard.SetValue(IdentityCardView.LastNameStyleProperty, GetStaticResource("WkDetailsGeneralLastnameMedium14BlackSpanStyle"));
            identityCard.SetBinding(IdentityCardView.MiddleNameProperty, new Binding("MemberMiddleName"));
            identityCard.SetValue(IdentityCardView.ShowLineProperty, false);
            identityCard.Style = (Style)GetStaticResource("IdentityCardViewPadding16Style");
            layout.Children.Add(identityCard);

            var removeButton = new ImageButton
            {
                Margin = new Thickness(-8, 0, 16, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == "Windows",
                Source = new FontImageSource
                {
                    FontFamily = IconFontFamily,
                    Glyph = RemoveGlyph,
                    Size = 16,
                    Color = (Color)GetStaticResource("WkBlack")
                }
            };
            // The explicit source makes the command resolve on this combo box, not on the item,
            // which is the binding context inside the template.
            removeButton.SetBinding(ImageButton.CommandProperty, new Binding("RemoveFilterCommand", source: this));
            // The "." path passes the bound item itself, so the command knows which participant to
            // remove.
            removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            layout.Children.Add(removeButton);

            // Label has no command of its own, so the TouchEffect attached properties below carry
            // the tap command.
            var removeLabel = new Label
            {
                Margin = new Thickness(-14, 0, 8, 0),
                FontFamily = IconFontFamily,
                FontSize = 16,
                HeightRequest = 16,
                HorizontalOptions = LayoutOptions.Center,
                Text = RemoveGlyph,
                TextColor = (Color)GetStaticResource("WkBlack"),
                VerticalOptions = LayoutOptions.Center,
                IsVisible = Device.RuntimePlatform == Device.iOS
            };
            removeLabel.SetBinding(TouchEffect.CommandProperty, new Binding("RemoveFilterCommand", source: this));
            removeLabel.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            layout.Children.Add(removeLabel);

            return layout;
        }

        private object GetStaticResource(string key)
        {
            // Local resources win over application-wide ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            object appValue = null;
            // If Application.Current or its Resources is null, appValue stays null and null is
            // returned.
            Application.Current?.Resources?.TryGetValue(key, out appValue);
            return appValue;
        }
    }
}
