/*
 * Builds, in code, the row layout for one party in a tree view. Each row is a three-row Grid
 * holding an identity card, a gray party-type label and a spacer. Tapping the row runs the
 * OpenContactCommand of the PageRoot element's binding context, passing the row's item. Named
 * elements and resources are looked up by walking parentValues in order, so that array must be set
 * before LoadDataTemplate is called.
 */
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
namespace TelroVo.Legal.Mobile.Views {
    
    
    public partial class CaseOverviewPage : WKContentPageBase {

        private sealed partial class ax {
            /// <summary>
            /// Ancestor objects searched first to last by both lookup helpers; if it is null, the
            /// foreach loops throw.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate() {
                var grid = new Grid();
                // Gives the grid its own name scope, separate from the ancestors' scopes that
                // FindByName walks.
                NameScope.SetNameScope(grid, new NameScope());
                grid.Margin = new Thickness(0.0);
                // The negative left padding pulls the row's content 16 units left of the grid's
                // edge.
                grid.Padding = new Thickness(-16.0, 0.0, 0.0, 0.0);
                // The binding source is the element named PageRoot, so the command comes from that
                // element's context, not from the row's item.
                grid.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.OpenContactCommand", source: FindByName("PageRoot")));
                // The path "." passes the whole bound item as the command parameter.
                grid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
                grid.RowDefinitions = new RowDefinitionCollection {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                };

                var identityCard = new IdentityCardView();
                Grid.SetRow(identityCard, 0);
                identityCard.SetValue(IdentityCardView.AvatarStyleProperty, FindResource("AvatarViewSize24Style"));
                identityCard.SetBinding(IdentityCardView.ColorHexProperty, new Binding("ColorHex"));
                identityCard.SetValue(IdentityCardView.FirstMiddleNameStyleProperty, FindResource("WkDetailsGeneralNameRegular14BlackSpanStyle"));
                identityCard.SetBinding(IdentityCardView.FirstNameProperty, new Binding("FirstName"));
                identityCard.SetBinding(IdentityCardView.InitialsProperty, new Binding("Initials"));
                identityCard.SetBinding(IdentityCardView.LastNameProperty, new Binding("LastName"));
                identityCard.SetValue(IdentityCardView.LastNameStyleProperty, FindResource("WkDetailsGeneralLastnameMedium14BlackSpanStyle"));
                identityCard.SetBinding(IdentityCardView.MiddleNameProperty, new Binding("MiddleName"));
                // The line is hidden on the first item only, because the converter negates
                // IsFirstItem.
                identityCard.SetBinding(IdentityCardView.ShowLineProperty, new Binding("IsFirstItem", converter: (IValueConverter)FindResource("BooleanNegationConverter")));
                identityCard.Style = (Style)FindResource("IdentityCardViewPadding16Style");
                grid.Children.Add(identityCard);

                var partyTypeLabel = new Label();
                Grid.SetRow(partyTypeLabel, 1);
                partyTypeLabel.Style = (Style)FindResource("WkTreeViewNodeRegular12GrayStyle");
                partyTypeLabel.SetBinding(Label.TextProperty, new Binding("PartyTypeName"));
                grid.Children.Add(partyTypeLabel);

                var bottomSpacer = new StackLayout();
                Grid.SetRow(bottomSpacer, 2);
                bottomSpacer.HeightRequest = 24.0;
                // Adds 24 units of space under the last item only.
                bottomSpacer.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLastItem"));
                grid.Children.Add(bottomSpacer);

                return grid;
            }

            /// <summary>
            /// Returns the first match from the first ancestor whose name scope knows the name, or
            /// null if none does.
            /// </summary>
            private object FindByName(string name) {
                foreach (var parent in parentValues) {
                    if (parent is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope) {
                        var found = scope.FindByName(name);
                        if (found != null) {
                            return found;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// An element or application in parentValues is checked before Application.Current. For
            /// example, a key defined both on a page in parentValues and in the app resources
            /// resolves to the page's value.
            /// </summary>
            private object FindResource(string key) {
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value)) {
                        return value;
                    }
                    if (parent is Application application && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue)) {
                        return applicationValue;
                    }
                }
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var currentValue)) {
                    return currentValue;
                }
                // A missing key fails the template build rather than leaving the property unset.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
