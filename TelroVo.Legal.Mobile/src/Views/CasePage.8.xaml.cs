/*
 * Sets up the case page and, each time its binding context changes, points the list view at the
 * items of caseList.
 */
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CasePage : WKContentPageBase
    {
        public CasePage()
        {
            InitializeComponent();

            BindingContextChanged += (sender, e) =>
            {
                // Reads caseList instead of the sender or new binding context, and reassigns the
                // source on every change.
                ItemsListView.ItemsSource = caseList.Items;
            };
        }
    }
}
