/*
 * Builds the identity selector page's resources in code. An item template creates each list entry
 * through CreateIdentityItemView, and a style applies that template to any SfListView. A control
 * template builds the card view list, which takes its items, busy state and paging from the page's
 * view model. The constructor fills these resources before passing the card view template key to
 * ReplaceStyle.
 */
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Views.Base;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.Controls;

namespace TelroVo.Legal.Mobile.Views
{
    [WKViewAttribute("IdentitySelector", typeof(IdentitySelectorViewModel))]
    public partial class IdentitySelectorPage : BaseSearchPage
    {
        private BaseSearchPage identitySelectorPage;

        public IdentitySelectorPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which adds the
            // "IdentitySelectorCardViewItemTemplate" resource this call names.
            ReplaceStyle(StyleService.For("BaseSearchCardViewStyle"), "IdentitySelectorCardViewItemTemplate");
        }

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            identitySelectorPage = this;
            StyleId = StyleId ?? "identitySelectorPage";

            var identityItemLoader = new dd { root = this };
            var identityItemTemplate = new DataTemplate(identityItemLoader.LoadDataTemplate);
            identityItemLoader.parentValues = new object[] { identityItemTemplate, resources, this };
            resources.Add("IdentityItemTemplate", identityItemTemplate);

            var identityItemStyle = new Style(typeof(SfListView))
            {
                ApplyToDerivedTypes = true
            };
            identityItemStyle.Setters.Add(new Setter
            {
                Property = SfListView.ItemTemplateProperty,
                Value = identityItemTemplate
            });
            resources.Add("IdentityItemStyle", identityItemStyle);

            var cardViewLoader = new de { root = this };
            var cardViewItemTemplate = new ControlTemplate(cardViewLoader.LoadDataTemplate);
            cardViewLoader.parentValues = new object[] { cardViewItemTemplate, resources, this };
            resources.Add("IdentitySelectorCardViewItemTemplate", cardViewItemTemplate);

            Shell.SetNavBarHasShadow(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);

            Resources = resources;
        }

        private sealed partial class dd
        {
            /// <summary>
            /// Holds the item template, the resource dictionary and the page, in that order. It is
            /// filled after the template is created because it contains the template.
            /// </summary>
            internal object[] parentValues;
            internal IdentitySelectorPage root;

            /// <summary>
            /// Each call builds a new entry view, so list items never share views.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateIdentityItemView();
        }

        /// <summary>
        /// The card view of the search: the identities found, paged as the list nears its end.
        /// </summary>
        private sealed class de
        {
            internal object[] parentValues;
            internal IdentitySelectorPage root;

            internal object LoadDataTemplate()
            {
                var list = new WKSfListView { Padding = new Thickness(16, 0, 16, 0) };
                // Binding to the page's BindingContext makes the bindings below resolve against
                // the page view model, whatever context the template host supplies.
                list.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: root));
                // The style is looked up by key as a dynamic resource, so the list finds
                // "IdentityItemStyle" in the page resources once it is in the tree.
                list.SetDynamicResource(WKSfListView.CustomStyleProperty, "IdentityItemStyle");
                list.SetBinding(WKSfListView.IsBusyProperty, new Binding("IsSkeletonVisible"));
                list.SetBinding(WKSfListView.ItemsSourceProperty, new Binding("Identities"));
                list.SetBinding(WKSfListView.RemainingItemsThresholdProperty, new Binding("RemainingItemsIdentitiesThreshold"));
                list.SetBinding(WKSfListView.RemainingItemsThresholdReachedCommandProperty, new Binding("LoadMoreIdentitiesCommand"));
                // One template serves as both header and footer, adding an 8-unit spacer above the
                // first item and below the last.
                list.HeaderTemplate = list.FooterTemplate = new DataTemplate(() => new StackLayout { HeightRequest = 8 });
                list.EmptyViewTemplate = root.LoadDataTemplate();
                return list;
            }
        }
    }
}
