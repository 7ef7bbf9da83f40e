/*
 * Builds in code the view for one entry of the identities list: a stack holding a group-header
 * label above an identity card, with every binding resolved against the entry's binding context.
 * IsGroupName shows the label and, through a negation converter, hides the card, so each entry
 * appears as either a header or a card. Styles and the converter are fetched by key through
 * FindResource.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class IdentitiesPage : WKContentPageBase
    {

        private object LoadIdentityDataTemplate()
        {
            var itemRoot = new StackLayout
            {
                Spacing = 0d
            };

            var groupNameLabel = new Label
            {
                Margin = new Thickness(16d, 20d, 16d, 0d),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            groupNameLabel.SetBinding(VisualElement.IsVisibleProperty, "IsGroupName");
            groupNameLabel.Style = (Style)FindResource("WkItemCaseMedium16lackStyle");
            groupNameLabel.SetBinding(Label.TextProperty, "GroupName");
            itemRoot.Children.Add(groupNameLabel);

            // One converter instance serves both card bindings that invert a boolean.
            var negationConverter = (IValueConverter)FindResource("BooleanNegationConverter");

            var identityCard = new IdentityCardView();
            // Bound with the page as source, so every card runs the page's OpenContactCommand; the
            // next binding passes the whole entry as its parameter.
            identityCard.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.OpenContactCommand", source: this));
            identityCard.SetBinding(TouchEffect.CommandParameterProperty, ".");
            identityCard.SetValue(IdentityCardView.AvatarStyleProperty, FindResource("AvatarViewSize24Style"));
            identityCard.SetBinding(IdentityCardView.ColorHexProperty, "ColorHex");
            identityCard.SetValue(IdentityCardView.FirstMiddleNameStyleProperty, FindResource("WkDetailsGeneralNameRegular14BlackSpanStyle"));
            identityCard.SetBinding(IdentityCardView.FirstNameProperty, "FirstName");
            identityCard.SetBinding(IdentityCardView.IdentityTypeProperty, "IdentityType");
            identityCard.SetBinding(IdentityCardView.InitialsProperty, "Initials");
            identityCard.SetBinding(VisualElement.IsVisibleProperty, "IsGroupName", converter: negationConverter);
            identityCard.SetBinding(IdentityCardView.LastNameProperty, "LastName");
            identityCard.SetValue(IdentityCardView.LastNameStyleProperty, FindResource("WkDetailsGeneralLastnameMedium14BlackSpanStyle"));
            // The card's divider line is hidden only for the entry flagged IsFirstItem.
            identityCard.SetBinding(IdentityCardView.ShowLineProperty, "IsFirstItem", converter: negationConverter);
            identityCard.Style = (Style)FindResource("IdentityCardViewPadding16Style");
            itemRoot.Children.Add(identityCard);

            return itemRoot;
        }

        /// <summary>
        /// Looks in the page's resources first, so a page entry wins over an application entry with
        /// the same key; returns null when neither holds the key, leaving the style casts above
        /// null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
