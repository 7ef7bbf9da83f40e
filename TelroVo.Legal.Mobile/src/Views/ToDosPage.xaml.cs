using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Extensions;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("ToDos", typeof(ToDosViewModel))]
    public partial class ToDosPage : WKContentPageBase
    {
        public ToDosPage()
        {
            // Builds the controls declared in the XAML half of this partial class; the page has no
            // content before this runs.
            InitializeComponent();

            // The templates that the page's pieces build.
            TabsView.ItemTemplate = CreateTabItemTemplate();
            TasksDeadlinesList.ItemTemplate = CreateTaskItemTemplate();
            // The footer's search prompt shows only while TasksDeadlinesFiltered is false and
            // SearchText is non-empty.
            TasksDeadlinesList.FooterTemplate = CreateSearchAnywhereTemplate();
            // The chained assignment shares one DataTemplate between both follow-up lists. Each
            // use still builds a fresh view, because the template wraps a factory.
            FollowUpsAssignedToMeList.EmptyViewTemplate = FollowUpsCreatedByMeList.EmptyViewTemplate = CreateFollowUpEmptyStateTemplate();
            FollowUpsAssignedToMeList.FooterTemplate = FollowUpsCreatedByMeList.FooterTemplate = new DataTemplate(CreateSpacerView);
            TaskCategoryFiltersList.ItemTemplate = TaskStatusFiltersList.ItemTemplate = CreateDescriptionTemplate();
            // This second call gives these two filter lists a separate template object, which
            // builds the same description label.
            FollowUpStatusFiltersList.ItemTemplate = FollowUpUrgentFiltersList.ItemTemplate = CreateDescriptionTemplate();
        }
    }
}
