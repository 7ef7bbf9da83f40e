using System.Diagnostics.CodeAnalysis;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Represents a global search page.
    /// </summary>
    [SuppressMessage("ReSharper", "AccessToDisposedClosure"), SuppressMessage("ReSharper", "ConvertClosureToMethodGroup")]
    public partial class GlobalSearchPage : WKContentPageBase
    {
        public global::Xamarin.Forms.Label SearchWatermark;

        public global::Xamarin.Forms.Image GlobalSearchIcon;

        public global::Xamarin.Forms.Entry SearchEntry;

        public global::Xamarin.Forms.Label ResultsLabel;

        public global::Xamarin.Forms.ScrollView SnapshotScroll;

        public global::Xamarin.Forms.ContentView ContentView;

        public global::Xamarin.Forms.StackLayout ResultScrollStackLayout;

        public global::Xamarin.Forms.ScrollView ResultScroll;

        public global::Xamarin.Forms.ContentView FollowedPanel;

        public global::Xamarin.Forms.StackLayout MenuTasksStackLayout;
        
        public global::Xamarin.Forms.ScrollView ResultScrollAtSomePanel;

        public global::Xamarin.Forms.ContentView NotesPanel;

        private void InitializeSyncfusionObjects()
        {
            #if WINDOWS_UWP
            if (_syncFusionObjectsInitialized)
            {
                return;
            }

            _syncFusionObjectsInitialized = true;
            #endif // WINDOWS_UWP
        }

        /// <summary>
        /// Creates the template that shows a single task of the search results.
        /// </summary>
        private DataTemplate CreateTaskItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var taskItem = new TaskItem();
                taskItem.SetValue(TaskItem.IsVisibleReferenceNameProperty, true);
                taskItem.SetBinding(TaskItem.TapItemCommandProperty, new Binding("BindingContext.GoToEditTasksCommand", source: this));
                taskItem.SetBinding(TaskItem.TaskProperty, new Binding("."));
                taskItem.SetBinding(TaskItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuTasksCommand", source: this));
                return taskItem;
            });
        }
        
        #if WINDOWS_UWP
        private void UnloadSyncfusionObjects()
        {}

        private bool _syncFusionObjectsInitialized;
        #endif // WINDOWS_UWP
    }
}
