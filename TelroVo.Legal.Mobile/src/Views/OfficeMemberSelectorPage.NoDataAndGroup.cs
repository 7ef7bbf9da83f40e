/*
 * Builds, in code, the two views the office member selector page needs beyond its XAML: an
 * empty-results view and a row template for identity groups. The empty view stacks a large symbol
 * glyph and two translated messages, with colours and styles read from application resources. The
 * group template makes one card per group item, binds its name, and routes taps to the view
 * model's selection command with the group as the parameter.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        /// <summary>
        /// Each visual value comes from the application resource dictionary, so a missing key makes
        /// the indexer throw while the view is being built.
        /// </summary>
        private View LoadDataTemplate()
        {
            #region Quietly coded to provide default NoData and NodataDescription
            var layout =
    new StackLayout
    {
        Margin = 16,
        HorizontalOptions = LayoutOptions.Center
    };

            var symbolFontLabel =
                new Label
                {
                    FontSize = 70,
                    Style = (Style)Xamarin.Forms.Application.Current.Resources["WkSymbolLabelStyle"],
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = (Color)Xamarin.Forms.Application.Current.Resources["WkGray4"],
                    Text = "\uEB88"
                };

            layout.Children.Add(symbolFontLabel);

            layout.Children.Add(
                new Label
                {
                    FontFamily = "FI-Medium",
                    FontSize = 20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "General.Search.NoResultsFound".Translate(),
                    TextColor = (Color)Xamarin.Forms.Application.Current.Resources["WkDarkGray"],
                });

            layout.Children.Add(
                new Label
                {
                    FontFamily = "FI-Regular",
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "General.Search.TryAdjustingSearch".Translate(),
                    TextColor = (Color)Xamarin.Forms.Application.Current.Resources["WkBlack"],
                });

            return layout;


            #endregion
        }

        private DataTemplate LoadGroupDataTemplate()
        {
            // The factory runs once for each realised row, so every row gets its own card view.
            var template = new DataTemplate(() =>
            {
                var identityMembersGroupCardView = new Controls.IdentityMembersGroupCardView();

                identityMembersGroupCardView.SetBinding(Controls.IdentityMembersGroupCardView.NameProperty,
                        $"{nameof(Models.IdentityGroup.Name)}");
                // The row's binding context is the group item, so the command is reached through
                // identitySelectorPage's BindingContext, and "." passes the tapped group itself.
                identityMembersGroupCardView.SetBinding(TouchEffect.CommandProperty,
                    new Binding(path: $"{nameof(BindingContext)}.{nameof(OfficeMemberSelectorViewModel.SelectedItemCommand)}", source: identitySelectorPage));
                identityMembersGroupCardView.SetBinding(TouchEffect.CommandParameterProperty,
                    new Binding("."));

                // Settings Style
                identityMembersGroupCardView.Style = (Style)(this.Resources.TryGetValue("IdentityMembersGroupSelector10Style", out var style)
                    ? style
                    : Xamarin.Forms.Application.Current.Resources["IdentityMembersGroupSelector10Style"]);

                return identityMembersGroupCardView;
            });

            return template;
        }
    }
}
