/*
 * Supplies the page with a Xamarin.Forms data template whose content is an empty stack layout
 * requesting 8 units of height.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseSelectorPage : BaseSearchPage
    {
        private static DataTemplate CreateSpacerTemplate()
        {
            // Each time the template creates content, it calls this lambda, which builds a new
            // StackLayout instead of sharing one view.
            return new DataTemplate(() => new StackLayout
            {
                HeightRequest = 8d
            });
        }
    }
}
