using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseSelectorPage : BaseSearchPage
    {
        #region dataTemplate
        /// <summary>
        /// Gets the data template shown while facets are loading.
        /// </summary>
        /// <returns>Data template with a fixed-height spacer.</returns>
        private DataTemplate GetFacetLoadingDataTemplate()
        {
            // The factory runs once per created item, so each use gets its own StackLayout
            // instance rather than sharing one view.
            return new DataTemplate(() =>
            {
                StackLayout layout = new StackLayout();

                // Height is requested in device-independent units; the spacer stays empty, so this
                // request alone gives it its height.
                layout.SetValue(VisualElement.HeightRequestProperty, 8d);
                return layout;
            });
        }
        #endregion
    }
}
