/*
 * Identity selector page: a partial Xamarin.Forms page that takes its behaviour from
 * BaseSearchPage and only adds loading its XAML layout.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Custom;
using TelroVo.Legal.Mobile.Infrastructure.Helpers;
using TelroVo.Legal.Mobile.Models.ProductGroups;
using TelroVo.Legal.Mobile.Repositories.Configs;
using TelroVo.Legal.Mobile.Repositories.ProductGroups;
using TelroVo.Legal.Mobile.Services.Feedbacks;
using TelroVo.Legal.Mobile.Services.Identities;
using TelroVo.Legal.Mobile.Services.ProductOptions;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("IdentitySelector", typeof(IdentitySelectorViewModel))]
    public partial class IdentitySelectorPage : BaseSearchPage
    {
        /// <summary>
        /// Passes all five dependencies unchanged to the base constructor in the same order, so the
        /// base constructor finishes before the XAML loads.
        /// </summary>
        public IdentitySelectorPage(
            IProductGroupRepository productGroupRepository,
            IConfigRepository configRepository,
            IProductOptionService productOptionService,
            IIdentityService identityService,
            IFeedbackService feedbackService)
            : base(productGroupRepository, configRepository, productOptionService, identityService, feedbackService)
        {
            // Builds the controls declared in this page's XAML, so code that touches named
            // elements must run after this call.
            InitializeComponent();
        }
    }
}
