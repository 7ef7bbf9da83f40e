using Syncfusion.ListView.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("GlobalSearch", typeof(GlobalSearchViewModel))]
    public partial class GlobalSearchPage : WKContentPageBase
    {
        /// <summary>
        /// Page for the "GlobalSearch" view key, bound to GlobalSearchViewModel by the WKView
        /// attribute rather than by code here.
        /// </summary>
        public GlobalSearchPage()
        {
            // Must run first in the constructor so the XAML-defined controls exist before anything
            // touches them.
            InitializeComponent();

            // The tabs, rows, empty states and spacers of the five result lists are built in code.
            var tabTemplate = new DataTemplate();
            GenerateViewForSearch(tabTemplate);
            BindableLayout.SetItemTemplate(SearchTabs, tabTemplate);
            CasesList.EmptyViewTemplate = CreateCasesEmptyStateTemplate();
            CasesList.FooterTemplate = CreateCasesSpacerTemplate();
            // A list takes its rows from its style, which a country's page may replace.
            Resources.Add("IdentityItemTemplate", new DataTemplate(new ci { parentValues = new object[] { this } }.LoadDataTemplate));
            ReplaceStyle(StyleService.For("IdentityItemStyle"), "IdentityItemTemplate");
            IdentitiesList.EmptyViewTemplate = CreateIdentitiesEmptyStateTemplate();
            IdentitiesList.FooterTemplate = CreateIdentitiesSpacerTemplate();
            Resources.Add("DocumentItemTemplate", CreateDocumentItemTemplate());
            ReplaceStyle((typeof(SfListView), "DocumentItemStyle"), "DocumentItemTemplate");
            DocumentsList.EmptyViewTemplate = DocumentsEmptyStateTemplate;
            DocumentsList.FooterTemplate = DocumentsSpacerTemplate;
            Resources.Add("AppointmentItemTemplate", CreateAppointmentItemTemplate());
            ReplaceStyle((typeof(SfListView), "AppointmentItemStyle"), "AppointmentItemTemplate");
            AppointmentsList.EmptyViewTemplate = CalendarlinesEmptyStateTemplate;
            AppointmentsList.FooterTemplate = CalendarlinesSpacerTemplate;
            Resources.Add("TaskItemTemplate", CreateTaskItemTemplate());
            ReplaceStyle((typeof(SfListView), "TaskItemStyle"), "TaskItemTemplate");
            var tasksEmptyStateTemplate = new DataTemplate();
            GenerateViewForEmptyState(tasksEmptyStateTemplate);
            TasksDeadlinesList.EmptyViewTemplate = tasksEmptyStateTemplate;
            TasksDeadlinesList.FooterTemplate = CreateSpacerTemplate();
        }
    }
}
