using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using WKAbs = TelroVo.Core.Mobile.Abstractions;
using WK = TelroVo.Legal.Mobile;
using wklegRes = TelroVo.Legal.Mobile.Resources;
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.Views
{
    using SearchBoxExtend = Controls.IdentityMembersGroupCardView;
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        #region ConfigureView
        protected override void OnConfigureView()
        {
            base.OnConfigureView();

            base.InitSearchBoxExtendElement(searchBoxExtend);
#if __IOS__
            NavigationPage.SetHasNavigationBar(this, false);
#endif
            searchBoxExtend.apn_NameSearchBox.SearchField.Focused += NameSearchBox_Focused;        
            searchBoxExtend.apn_NameSearchBox.SearchField.Unfocused += NameSearchBox_Unfocused;        
        }

        private void NameSearchBox_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (ViewModel.SelectedSection == null)
            {
                searchBoxExtend.apn_NameSearchBox.SearchField.Text = string.Empty;
                searchBoxExtend.apn_NameSearchBox.SearchButton.Text = string.Empty;
            }
        }

        private void NameSearchBox_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            searchBoxExtend.apn_NameSearchBox.SearchField.IsEditable = true;
        }

        #endregion
    }
}
