/*
 * Code-behind for the task form page: it attaches code-built item and empty-state templates to the
 * linked tasks list, and on back navigation tells its view model to drop message registrations.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("TaskForm", typeof(ViewModels.TaskFormViewModel))]
    public partial class TaskFormPage : TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
    {
        public TaskFormPage()
        {
            // Must run first, because it assigns the XAML-named LinkedTasksList used below.
            InitializeComponent();
            // The linked tasks' rows and empty state are the views built in code (TaskItemTemplate,
            // CreateTasksDeadlinesEmptyStateTemplate).
            BindableLayout.SetItemTemplate(LinkedTasksList, new DataTemplate(new TaskItemTemplate().LoadDataTemplate));
            BindableLayout.SetEmptyViewTemplate(LinkedTasksList, CreateTasksDeadlinesEmptyStateTemplate());
        }

        protected override bool OnBackButtonPressed()
        {
            // If the binding context isn't a TaskFormViewModel, the cast yields null and
            // unregistering is skipped.
            var vm = BindingContext as ViewModels.TaskFormViewModel;
            vm?.UnregisterAllMessages();
            // The base result is returned so back navigation still proceeds normally.
            return base.OnBackButtonPressed();
        }
    }
}
