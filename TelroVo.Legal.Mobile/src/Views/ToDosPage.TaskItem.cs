/*
 * Builds the task list's row template, in which each row is a TaskItem that shows one task and
 * forwards taps and menu requests to the page's view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class ToDosPage : WKContentPageBase
    {
        private DataTemplate CreateTaskItemTemplate()
        {
            // The factory runs once per created row, so each row gets its own TaskItem and
            // bindings.
            return new DataTemplate(() =>
            {
                var taskItem = new TaskItem();
                taskItem.SetValue(TaskItem.IsVisibleReferenceNameProperty, true);
                // The source is the page, so the path resolves against the page's view model, not
                // the row's task context.
                taskItem.SetBinding(TaskItem.TapItemCommandProperty, new Binding("BindingContext.GoToEditTasksCommand", source: this));
                // "." binds the whole list item as the task.
                taskItem.SetBinding(TaskItem.TaskProperty, new Binding("."));
                taskItem.SetBinding(TaskItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuTasksCommand", source: this));
                return taskItem;
            });
        }
    }
}
