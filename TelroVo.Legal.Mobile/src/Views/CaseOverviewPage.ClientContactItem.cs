/*
 * Builds, in code, the item template for the case overview's client contacts. Each item is an
 * IdentityCardView whose name, initials, color and identity type are bound to the current contact,
 * with fixed styles looked up by key. Tapping a card runs the page view model's OpenContactCommand
 * with that contact as the parameter. FindResource supplies the styles and prefers page resources
 * over application ones.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Helpers;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Core.Mobile.Abstractions.Controls;
using Xamarin.CommunityToolkit.Effects;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {


        private DataTemplate CreateClientContactItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var contactCard = new Controls.IdentityCardView();
                // The card's own BindingContext is the contact, so this path starts from PageRoot
                // to reach the page's view model instead.
                contactCard.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.OpenContactCommand", source: PageRoot));
                // Binding to "." hands the whole contact object to the command.
                contactCard.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
                contactCard.AutomationId = "CaseOverviewPage_ClientContactItem";
                contactCard.SetValue(Controls.IdentityCardView.AvatarStyleProperty, FindResource("AvatarViewSize24Style"));
                contactCard.SetBinding(Controls.IdentityCardView.ColorHexProperty, new Binding("ColorHex"));
                contactCard.SetValue(Controls.IdentityCardView.FirstMiddleNameStyleProperty, FindResource("WkDetailsGeneralNameRegular14BlackSpanStyle"));
                contactCard.SetBinding(Controls.IdentityCardView.FirstNameProperty, new Binding("FirstName"));
                contactCard.SetBinding(Controls.IdentityCardView.IdentityTypeProperty, new Binding("IdentityType"));
                contactCard.SetBinding(Controls.IdentityCardView.InitialsProperty, new Binding("Initials"));
                contactCard.SetBinding(Controls.IdentityCardView.LastNameProperty, new Binding("LastName"));
                contactCard.SetValue(Controls.IdentityCardView.LastNameStyleProperty, FindResource("WkDetailsGeneralLastnameMedium14BlackSpanStyle"));
                // The cast throws if the resource under this key is not a Style.
                contactCard.Style = (Style)FindResource("IdentityCardViewPadding16Style");
                return contactCard;
            });
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Reached when the page has no resources or lacks the key; a key that is missing here
            // too throws.
            return Application.Current.Resources[key];
        }
    }
}
