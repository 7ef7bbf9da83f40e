/*
 * Builds the view for one item of a data template: an IdentityCardView whose tap command, name
 * parts, initials, colour and identity type are bound to the item, with its styles and converter
 * fetched by resource key. Both local lookups walk parentValues in array order, so the first
 * matching ancestor wins, and application resources are the last fallback for keys.
 */
using TelroVo.Legal.Mobile.Controls;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class GlobalSearchPage
    {
        private sealed partial class ci
        {
            /// <summary>
            /// Ancestors searched by both lookups, in array order; it must be assigned before
            /// LoadDataTemplate runs, because a null array makes the foreach throw.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                // Returns the first element named "PageRoot" in any ancestor's name scope, or null
                // when none has one, which leaves the command binding with a null source.
                object FindPageRoot()
                {
                    foreach (object parent in parentValues)
                    {
                        if (parent is BindableObject bindable)
                        {
                            INameScope scope = NameScope.GetNameScope(bindable);
                            object found = scope?.FindByName("PageRoot");
                            if (found != null)
                                return found;
                        }
                    }
                    return null;
                }

                // At each position, element resources are tried before a plain dictionary;
                // application resources are consulted only when no ancestor holds the key, and a
                // complete miss returns null.
                object FindResource(string key)
                {
                    foreach (object parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object elementValue))
                            return elementValue;
                        if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out object dictionaryValue))
                            return dictionaryValue;
                    }
                    if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                        return appValue;
                    return null;
                }

                IdentityCardView identityCardView = new IdentityCardView();

                // Binding through the page root's BindingContext makes a tap run the page's
                // command, while the parameter binding below passes the item itself.
                identityCardView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.OpenContactCommand", source: FindPageRoot()));
                identityCardView.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
                identityCardView.SetValue(IdentityCardView.AvatarStyleProperty, FindResource("AvatarViewSize24Style"));
                identityCardView.SetBinding(IdentityCardView.ColorHexProperty, new Binding("ColorHex"));
                identityCardView.SetValue(IdentityCardView.FirstMiddleNameStyleProperty, FindResource("WkDetailsGeneralNameRegular14BlackSpanStyle"));
                identityCardView.SetBinding(IdentityCardView.FirstNameProperty, new Binding("FirstName"));
                identityCardView.SetBinding(IdentityCardView.IdentityTypeProperty, new Binding("IdentityType"));
                identityCardView.SetBinding(IdentityCardView.InitialsProperty, new Binding("Initials"));
                identityCardView.SetBinding(IdentityCardView.LastNameProperty, new Binding("LastName"));
                identityCardView.SetValue(IdentityCardView.LastNameStyleProperty, FindResource("WkDetailsGeneralLastnameMedium14BlackSpanStyle"));
                // Negation hides the line only on the first item: IsFirstItem true gives ShowLine
                // false, and any later item gives true.
                identityCardView.SetBinding(IdentityCardView.ShowLineProperty, new Binding("IsFirstItem", converter: (IValueConverter)FindResource("BooleanNegationConverter")));
                ((NavigableElement)identityCardView).Style = (Style)FindResource("IdentityCardViewPadding16Style");

                return identityCardView;
            }
        }
    }
}
