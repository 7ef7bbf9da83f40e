/*
 * Code-behind for the case details page. The constructor loads the markup. Each nested loader
 * class builds the content of one template when it is asked to, holding the page in root so it can
 * reach the page's members and binding context. The details loader builds its view tree in code,
 * while the other three hand the work to page methods.
 */
using DevExpress.XamarinForms.Navigation;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : WKContentPageBase
    {
        // The page's named elements, which InitializeComponent registers and sets.
        private CaseDetailsPage PageRoot;
        private TabView nestedTabView;
        private StackLayout menu;

        public CaseDetailsPage()
        {
            // Loads the markup layout; nothing declared in markup exists before this call.
            InitializeComponent();
        }

        /// <summary>The details tab: the general and court cards, or the skeleton while the case loads.</summary>
        private sealed class CaseDetailsItemTemplateLoader
        {
            internal CaseDetailsPage root;
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var general = new CaseDetailsGeneralCardViewUI();
                // A dynamic resource reapplies the style if the resource under that key is
                // replaced later, unlike a one-time lookup.
                general.SetDynamicResource(StyleProperty, "CaseDetailsGeneralCardViewStyle");
                var court = new CaseDetailsInfoCardView();
                court.SetDynamicResource(StyleProperty, "CaseDetailsCourtInfoCardViewStyle");
                court.SetBinding(IsVisibleProperty, "ShowCourtInfo");
                var cards = new ScrollView { Content = new StackLayout { Spacing = 4, VerticalOptions = LayoutOptions.FillAndExpand, Children = { general, court } } };
                // The negation converter makes the cards and the skeleton opposites:
                // IsSkeletonVisible true shows only the skeleton, and false shows only the cards.
                // A missing converter key makes the resource indexer throw.
                cards.SetBinding(IsVisibleProperty, new Binding("IsSkeletonVisible", converter: (IValueConverter)Application.Current.Resources["BooleanNegationConverter"]));
                var skeleton = new CaseDetailSkeleton();
                skeleton.SetBinding(IsVisibleProperty, "IsSkeletonVisible");
                var details = new StackLayout { Children = { cards, skeleton } };
                // Binding to root's BindingContext makes the cards and the skeleton resolve
                // against the page's view model instead of the context the template would
                // otherwise pass down.
                details.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: root));
                return details;
            }
        }

        /// <summary>The sub-cases tab.</summary>
        private sealed class CaseSubCaseItemTemplateLoader
        {
            internal CaseDetailsPage root;
            internal object[] parentValues;

            /// <summary>
            /// CreateContent runs the template's factory, so each load returns a fresh view rather
            /// than a shared one.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateSubCasesTemplate().CreateContent();
        }

        /// <summary>One sub-case row.</summary>
        private sealed class SubCaseItemTemplateLoader
        {
            internal CaseDetailsPage root;
            internal object[] parentValues;

            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        /// <summary>One tab header.</summary>
        private sealed class CasesDetailsTabHeaderTemplateLoader
        {
            internal CaseDetailsPage root;
            internal object[] parentValues;

            internal object LoadDataTemplate() => root.CreateTabItemTemplate();
        }
    }
}
