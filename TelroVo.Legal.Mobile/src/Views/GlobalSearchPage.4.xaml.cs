/*
 * Seeds a search page's view model with the current search text: each time the page's binding
 * context changes to a GlobalSearchViewModel, the constructor's handler copies
 * Model.SearchCriteria.CurrentSearchText into that view model's criteria.
 */
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class GlobalSearchPage : WKContentPageBase
    {

#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void

        public GlobalSearchPage()
        {
            // ReSharper disable once VirtualMemberCallInConstructor
            InitializeComponent();

            // Runs on every rebind, so later contexts are seeded too.
            BindingContextChanged += (s, e) =>
            {
                var binding = BindingContext as GlobalSearchViewModel;

                // A null context or another type is ignored.
                if (binding != null)
                {
                    binding.Criteria.SearchText = Model.SearchCriteria.CurrentSearchText;
                }
            };
        }
    }
}
