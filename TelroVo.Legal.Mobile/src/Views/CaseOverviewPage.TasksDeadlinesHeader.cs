/*
 * Builds the tasks and deadlines header for the case overview page as a grid, not a XAML template.
 * The grid holds an empty-state item and a header that shows the count and filters. The header's
 * count, filter chips, selected filters and commands bind through PageRoot to the page's
 * BindingContext. The two visibility multi-bindings read the same total count and filtered flag
 * with opposite conditions, so at any moment one of the two children is visible.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        private object LoadDataTemplate()
        {
            StackLayout loadData = new StackLayout();

            Grid loadDataGrid = new Grid();

            // A one-unit-tall layout is added to the grid alongside the content stack, so the grid
            // has a child even when both visible items are hidden.
            loadData.HeightRequest = 1;
            loadDataGrid.Children.Add(loadData);

            // Zero spacing keeps the empty-state item and the header stacked with no gap,
            // whichever of them is showing.
            StackLayout includeFilteredStackLayout = new StackLayout
            {
                Spacing = 0
            };

            Controls.NoDateEmptyItem noItem = new Controls.NoDateEmptyItem
            {
                Subtitle = "Case.Overview.TasksDeadlinesEmptyState".Translate()
            };

            // Condition None makes the empty item visible only when both values are false; for
            // example a count of 0 and no filter shows it, while a count of 3, or a count of 0
            // with a filter applied, hides it.
            noItem.SetBinding(IsVisibleProperty, new MultiBinding
            {
                Converter = new Xamarin.CommunityToolkit.Converters.VariableMultiValueConverter
                {
                    ConditionType = Xamarin.CommunityToolkit.Helpers.MultiBindingCondition.None
                },
                Bindings =
                {
                    new Binding
                    {
                        Converter = (IValueConverter)Application.Current.Resources["GreaterThanZeroConverter"],
                        Path = "BindingContext.TasksDeadlinesTotalCount"
                    },
                    new Binding
                    {
                        Path = "BindingContext.TasksDeadlinesFiltered"
                    }
                }
            });

            includeFilteredStackLayout.Children.Add(noItem);

            Controls.CollectionViewHeader stickyHeaderTitle = new Controls.CollectionViewHeader();

            // The chips row appears only while a filter is applied.
            stickyHeaderTitle.SetBinding(Controls.CollectionViewHeader.IsVisibleChipsProperty, new Binding
            {
                Source = PageRoot,
                Path = "BindingContext.TasksDeadlinesFiltered"
            });

            // The total count is turned into the label text by the CountToStringConverter
            // application resource.
            stickyHeaderTitle.SetBinding(Controls.CollectionViewHeader.LabelFirstProperty, new Binding
            {
                Source = PageRoot,
                Path = "BindingContext.TasksDeadlinesTotalCount",
                Converter = (IValueConverter)Application.Current.Resources["CountToStringConverter"]
            });

            // The label style is set once from application resources and is not bound.
            stickyHeaderTitle.SetValue(Controls.CollectionViewHeader.LabelFirstStyleProperty, Application.Current.Resources["WkItemCaseOverviewRegular14GrayStyle"]);

            stickyHeaderTitle.SetBinding(Controls.CollectionViewHeader.RemoveFilterCommandProperty, new Binding() 
            { 
                Source = PageRoot,
                Path = "BindingContext.RemoveFilterTasksDeadlinesCommand"
            });

            stickyHeaderTitle.SetBinding(Controls.CollectionViewHeader.SelectedFiltersProperty, new Binding()
            {
                Source = PageRoot,
                Path = "BindingContext.SelectedFiltersTasksDeadlines"
            });

            stickyHeaderTitle.SetBinding(Controls.CollectionViewHeader.ShowFiltersCommandProperty, new Binding()
            {
                Source = PageRoot,
                Path = "BindingContext.ShowFiltersTasksDeadlinesCommand"
            });

            // Condition Any shows the header if there are items or a filter is applied, so a
            // filtered list with 0 results still shows the header and its remove-filter action.
            stickyHeaderTitle.SetBinding(Controls.CollectionViewHeader.IsVisibleProperty, new MultiBinding
            {
                Converter = new Xamarin.CommunityToolkit.Converters.VariableMultiValueConverter
                {
                    ConditionType = Xamarin.CommunityToolkit.Helpers.MultiBindingCondition.Any
                },
                Bindings =
                {
                    new Binding
                    {
                        Converter = (IValueConverter)Application.Current.Resources["GreaterThanZeroConverter"],
                        Path = "BindingContext.TasksDeadlinesTotalCount"
                    },
                    new Binding
                    {
                        Path = "BindingContext.TasksDeadlinesFiltered"
                    }
                }
            });

            includeFilteredStackLayout.Children.Add(stickyHeaderTitle);
            loadDataGrid.Children.Add(includeFilteredStackLayout);

            return loadDataGrid;
        }
    }
}
