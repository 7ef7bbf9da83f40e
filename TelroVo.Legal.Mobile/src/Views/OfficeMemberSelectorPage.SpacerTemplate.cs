/*
 * Supplies a data template whose items are empty stack layouts 8 units tall, giving fixed-height
 * blank spacing.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        private static DataTemplate CreateSpacerTemplate()
        {
            // The lambda builds a fresh layout for each item the template creates.
            return new DataTemplate(() => new StackLayout
            {
                HeightRequest = 8d
            });
        }
    }
}
