/*
 * Builds the row templates for the page's two task lists, which differ only in their automation
 * id. Each row is a TaskItem that shows its task and sends taps and menu presses to commands on
 * the page's view model, found through the element named PageRoot.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseOverviewPage : WKContentPageBase
    {

        private DataTemplate CreateTasksDeadlinesItemTemplate()
        {
            return this.CreateTaskItemTemplate("CaseOverviewPage_TasksDeadlinesItem");
        }

        private DataTemplate CreateRecentTasksDeadlinesItemTemplate()
        {
            return this.CreateTaskItemTemplate("CaseOverviewPage_RecentTasksDeadlinesItem");
        }

        private DataTemplate CreateTaskItemTemplate(string automationId)
        {
            // The factory runs for each row, so every row gets its own TaskItem.
            return new DataTemplate(() =>
            {
                var item = new TaskItem { AutomationId = automationId };
                // The row's own binding context is the task, so the commands are read from
                // PageRoot's binding context instead.
                item.SetBinding(
                    TaskItem.TapItemCommandProperty,
                    new Binding("BindingContext.GoToEditTasksCommand", source: this.FindByName("PageRoot")));
                // The "." path binds the whole row object as the task.
                item.SetBinding(TaskItem.TaskProperty, new Binding("."));
                item.SetBinding(
                    TaskItem.TreeDotsCommandProperty,
                    new Binding("BindingContext.OpenMenuTasksCommand", source: this.FindByName("PageRoot")));
                return item;
            });
        }
    }
}
