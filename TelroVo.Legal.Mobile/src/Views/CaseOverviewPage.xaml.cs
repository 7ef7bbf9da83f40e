/*
 * Builds the case overview page: after the XAML tree exists, the constructor attaches templates
 * built in code to the page's lists and bindable layouts. These are headers, item rows and empty
 * states. The nested builder classes get the page in parentValues, so their name and resource
 * lookups start from this page. Two item styles taken from StyleService are handed to ReplaceStyle
 * together with template keys. A tap handler opens or closes the extra financial details.
 */
using System;
using System.Linq.Expressions;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.Editors;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.TemplateSelectors;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Case Overview page
    /// </summary>
    [WKView("CaseOverview", typeof(CaseOverviewViewModel))]
    public partial class CaseOverviewPage : WKContentPageBase
    {
        public CaseOverviewPage()
        {
            // Creates MoreFinancialData and ChevronMoreFinancialData from the XAML, which the tap
            // handler uses.
            InitializeComponent();

            // The templates that the pieces build in code are joined to the lists of the view.
            TabsView.ItemTemplate = new DataTemplate(new TabItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            // Root nodes of the contact tree use CreateTreeViewRootItem, and child nodes use the
            // party row from ax. Its FindByName and FindResource search the page passed in
            // parentValues first, then Application.Current.
            ClientContactsTreeView.ItemTemplate = new TreeViewDataTemplateSelector
            {
                Level0ItemTemplate = new DataTemplate(CreateTreeViewRootItem),
                Level1ItemTemplate = new DataTemplate(new ax { parentValues = new object[] { this } }.LoadDataTemplate)
            };
            // The skeleton list shows placeholder rows built by CreateSkeletonItem, using the same
            // BindableLayout mechanism as the recent lists below.
            BindableLayout.SetItemTemplate(ClientContactsSkeleton, new DataTemplate(CreateSkeletonItem));
            DocumentsList.HeaderTemplate = CreateDocumentsHeaderTemplate();
            DocumentsList.ItemTemplate = CreateDocumentItemTemplate();
            AppointmentsList.HeaderTemplate = new DataTemplate(LoadAppointmentsHeaderTemplate);
            AppointmentsList.ItemTemplate = CreateAppointmentItemTemplate();
            // This refers to the page's own LoadDataTemplate, not the one in ax. The DataTemplate
            // calls it for each header it builds, so every header gets fresh empty-state and
            // sticky-header controls.
            TasksDeadlinesList.HeaderTemplate = new DataTemplate(LoadDataTemplate);
            // The full list and the recent list below build TaskItem rows in the same way. They
            // differ only in AutomationId, so the two lists can be told apart.
            TasksDeadlinesList.ItemTemplate = CreateTasksDeadlinesItemTemplate();
            CaseNotesList.ItemTemplate = new DataTemplate(CreateNoteItemView);
            BindableLayout.SetItemTemplate(RecentTasksDeadlinesList, CreateRecentTasksDeadlinesItemTemplate());
            BindableLayout.SetEmptyViewTemplate(RecentTasksDeadlinesList, CreateTasksDeadlinesEmptyStateTemplate());
            // Calling the creator again gives this layout its own DataTemplate instance instead of
            // sharing DocumentsList's.
            BindableLayout.SetItemTemplate(RecentDocumentsList, CreateDocumentItemTemplate());
            BindableLayout.SetEmptyViewTemplate(RecentDocumentsList, CreateRecentDocumentsEmptyStateTemplate());
            BindableLayout.SetItemTemplate(RecentUpcomingAppointmentsList, CreateAppointmentItemTemplate());
            BindableLayout.SetEmptyViewTemplate(RecentUpcomingAppointmentsList, CreateAppointmentsEmptyStateTemplate());
            BindableLayout.SetEmptyViewTemplate(RecentClientContactsList, new DataTemplate(CreateClientContactsEmptyState));
            BindableLayout.SetItemTemplate(RecentCaseNotesList, new DataTemplate(CreateNoteItemView));
            BindableLayout.SetEmptyViewTemplate(RecentCaseNotesList, CreateCaseNotesEmptyStateTemplate());
            // The chained assignment gives all three filter lists one shared template instance,
            // returned by a single CreateDescriptionTemplate call.
            TaskCategoryFiltersList.ItemTemplate = TaskStatusFiltersList.ItemTemplate = DocumentsOrderList.ItemTemplate = CreateDescriptionTemplate();

            // The item styles that the country pages replace (StyleService) start with these templates.
            Resources.Add("ClientContactItemTemplate", CreateClientContactItemTemplate());
            ReplaceStyle(StyleService.For("ClientContactItemStyle"), "ClientContactItemTemplate");
            ReplaceStyle(StyleService.For("HearingItemStyle"), "HearingItemTemplate");
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The chevron's text is the only record of expanded or collapsed state. Any text other
            // than this glyph counts as expanded, so the tap collapses the details.
            if( ChevronMoreFinancialData?.Text == "\xeaf3")
            {
                // The visibility and the glyph change together, so the next tap reads the new
                // glyph and takes the other branch.
                MoreFinancialData.IsVisible = true;
                ChevronMoreFinancialData.Text = "\xeaf4";
            }
            else
            {
                MoreFinancialData.IsVisible = false;
                ChevronMoreFinancialData.Text = "\xeaf3";
            }
        }
    }
}
