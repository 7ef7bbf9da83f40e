/*
 * Builds one row of the task form's tasks-and-deadlines list entirely in code, without XAML.
 * LoadDataTemplate nests a content grid inside an outer grid that also holds a top separator and a
 * coloured side bar. Every binding except the menu command reads properties of the row's item.
 * Converters come from application-level resources through GetConverter, and styles and colours
 * are attached as dynamic resources, so they follow later changes to those resources.
 */
#nullable disable
namespace TelroVo.Legal.Mobile.Views
{
    using Syncfusion.XForms.Buttons;
    using TelroVo.Core.Mobile.Abstractions.Views;
    using TelroVo.Legal.Mobile.Helpers;
    using TelroVo.Legal.Mobile.ViewModels;
    using Xamarin.CommunityToolkit.UI.Views;
    using Xamarin.Forms;

    /// <summary>
    /// TaskFormPage
    /// </summary>
    public partial class TaskFormPage : WKContentPageBase
    {
        /// <summary>
        /// Builds one row of the tasks and deadlines list.
        /// </summary>
        private sealed partial class TaskItemTemplate
        {
            /// <summary>
            /// Each call returns a new, independent visual tree, so every row gets its own
            /// controls. The object return type fits the Func&lt;object&gt; factory that a
            /// Xamarin.Forms DataTemplate accepts. Nothing here sets a BindingContext, so the
            /// bindings resolve against whatever item the list assigns to the row.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Outer layout: a 4-unit column for the colour bar, an 8-unit gap and a star
                // column for content. Row 0 is 1 unit high and holds only the separator, and row 1
                // sizes to the content.
                var itemGrid = new Grid
                {
                    Padding = new Thickness(0d, 0d, 0d, 0d),
                    ColumnSpacing = 0d,
                    RowSpacing = 0d,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(4d) },
                        new ColumnDefinition { Width = new GridLength(8d) },
                        new ColumnDefinition { Width = GridLength.Star },
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1d) },
                        new RowDefinition { Height = GridLength.Auto },
                    },
                };

                var separator = new BoxView();
                Grid.SetRow(separator, 0);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 3);
                // The negated IsFirstItem binding hides the line above the first row, so
                // separators appear only between rows.
                separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFirstItem", converter: GetConverter("BooleanNegationConverter")));
                separator.SetDynamicResource(VisualElement.StyleProperty, "HorizontalSeparatorStyle");
                itemGrid.Children.Add(separator);

                // The bar spans both rows in the 4-unit column, so the item's ColorHex fills a
                // full-height strip on the left, including beside the separator line.
                var colorBar = new StackLayout();
                Grid.SetRow(colorBar, 0);
                Grid.SetRowSpan(colorBar, 2);
                Grid.SetColumn(colorBar, 0);
                colorBar.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ColorHex"));
                itemGrid.Children.Add(colorBar);

                // The content columns are the icon at its natural width, the details taking the
                // remaining space, and a fixed 50 units for the menu button. The vertical padding
                // of 10 separates the rows.
                var contentGrid = new Grid
                {
                    Padding = new Thickness(0d, 10d, 0d, 10d),
                    ColumnSpacing = 12d,
                    RowSpacing = 12d,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(50d) },
                    },
                };
                Grid.SetRow(contentGrid, 1);
                Grid.SetColumn(contentGrid, 2);

                // Its start alignment pins the icon to the top of its cell even when the details
                // grow to two lines.
                var taskIcon = new Label
                {
                    FontFamily = "ICO-Eldetec",
                    FontSize = 16d,
                    HeightRequest = 16d,
                    HorizontalOptions = LayoutOptions.Center,
                    Text = "\uEB5A",
                    VerticalOptions = LayoutOptions.Start,
                };
                Grid.SetColumn(taskIcon, 0);
                taskIcon.SetDynamicResource(Label.TextColorProperty, "AccentColor");
                contentGrid.Children.Add(taskIcon);

                // The details span both the star column and the 50-unit menu column. The right
                // margin of 36 pulls them back, leaving them 12 spacing + 50 − 36 = 14 units into
                // the menu column. The top margin of −3 lifts the text slightly against the icon.
                var detailsGrid = new Grid
                {
                    Margin = new Thickness(0d, -3d, 36d, 0d),
                    ColumnSpacing = 8d,
                    RowSpacing = 0d,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                    },
                };
                Grid.SetColumn(detailsGrid, 1);
                Grid.SetColumnSpan(detailsGrid, 2);

                // The task type name and the reminder icon sit side by side across all three
                // detail columns on the first line.
                var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(headerLayout, 0);
                Grid.SetColumn(headerLayout, 0);
                Grid.SetColumnSpan(headerLayout, 3);

                var taskTypeLabel = new Label();
                taskTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "WkItemCaseOverviewRegular14BlackStyle");
                taskTypeLabel.SetBinding(Label.TextProperty, new Binding("TaskTypeName"));
                headerLayout.Children.Add(taskTypeLabel);

                var reminderIcon = new Label
                {
                    Margin = new Thickness(0d, 2d, 0d, 0d),
                    FontSize = 12d,
                    HorizontalOptions = LayoutOptions.Center,
                    Text = "\uE42A",
                    VerticalOptions = LayoutOptions.Center,
                };
                // The reminder glyph appears only when the item's HasReminder is true.
                reminderIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasReminder"));
                reminderIcon.SetDynamicResource(VisualElement.StyleProperty, "WkSymbolLabelStyle");
                reminderIcon.SetDynamicResource(Label.TextColorProperty, "WkBlack");
                headerLayout.Children.Add(reminderIcon);
                detailsGrid.Children.Add(headerLayout);

                // Both avatars occupy the same cell, and each is shown only when its own id
                // (OwnerId or OwnerGroupId) is not null or empty. Only the owner avatar binds
                // initials and a colour, while the group avatar gets its look solely from its
                // style.
                var ownerAvatar = new AvatarView();
                Grid.SetRow(ownerAvatar, 1);
                Grid.SetColumn(ownerAvatar, 0);
                ownerAvatar.SetBinding(VisualElement.IsVisibleProperty, new Binding("OwnerId", converter: GetConverter("IsNotNullOrEmptyConverter")));
                ownerAvatar.SetDynamicResource(VisualElement.StyleProperty, "AvatarViewSize16Style");
                ownerAvatar.SetBinding(AvatarView.TextProperty, new Binding("OwnerInitials"));
                ownerAvatar.SetBinding(AvatarView.ColorProperty, new Binding("OwnerColorHex"));
                detailsGrid.Children.Add(ownerAvatar);

                var groupAvatar = new AvatarView();
                Grid.SetRow(groupAvatar, 1);
                Grid.SetColumn(groupAvatar, 0);
                groupAvatar.SetBinding(VisualElement.IsVisibleProperty, new Binding("OwnerGroupId", converter: GetConverter("IsNotNullOrEmptyConverter")));
                groupAvatar.SetDynamicResource(VisualElement.StyleProperty, "AvatarGroupSize16Style");
                detailsGrid.Children.Add(groupAvatar);

                var dueDateLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d,
                };
                Grid.SetRow(dueDateLayout, 1);
                Grid.SetColumn(dueDateLayout, 1);
                // The whole due-date strip, with its divider, days-remaining text and status
                // glyphs, is hidden when DueDate is null or empty.
                dueDateLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("DueDate", converter: GetConverter("IsNotNullOrEmptyConverter")));

                var dueDateLabel = new Label();
                dueDateLabel.SetDynamicResource(VisualElement.StyleProperty, "WkItemCaseOverviewRegular12GrayStyle");
                dueDateLabel.SetBinding(Label.TextProperty, new Binding("DueDate", converter: GetConverter("LocalDateTimeConverter_dd_MMM_yyy_today")));
                dueDateLayout.Children.Add(dueDateLabel);

                var dividerLabel = new Label { Text = " | " };
                // The divider and the days-remaining label use the same TaskStatusID converter, so
                // they are shown or hidden together.
                dividerLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TaskStatusID", converter: GetConverter("TaskDeadlineStatusToVisibleConverter")));
                dividerLabel.SetDynamicResource(VisualElement.StyleProperty, "WkItemCaseOverviewRegular12GrayStyle");
                dueDateLayout.Children.Add(dividerLabel);

                var daysRemainingLabel = new Label();
                daysRemainingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TaskStatusID", converter: GetConverter("TaskDeadlineStatusToVisibleConverter")));
                daysRemainingLabel.SetDynamicResource(VisualElement.StyleProperty, "WkItemCaseOverviewRegular12Style");
                // Both the text and the colour of the remaining-days label derive from DueDate
                // through separate converters, while their visibility depends on TaskStatusID.
                daysRemainingLabel.SetBinding(Label.TextProperty, new Binding("DueDate", converter: GetConverter("TaskDeadlineDaysRemaingToStringConverter")));
                daysRemainingLabel.SetBinding(Label.TextColorProperty, new Binding("DueDate", converter: GetConverter("TaskDeadlineDaysRemaingToColorConverter")));
                dueDateLayout.Children.Add(daysRemainingLabel);

                var deferredIcon = new Label
                {
                    Margin = new Thickness(8d, 0d, 0d, 0d),
                    FontSize = 14d,
                    HorizontalOptions = LayoutOptions.Center,
                    RotationY = 180d,
                    Text = "\uEBE0",
                    VerticalOptions = LayoutOptions.Center,
                };
                // This visibility uses a converter separate from the divider's, so this glyph can
                // show independently of the days-remaining text.
                deferredIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("TaskStatusID", converter: GetConverter("TaskDeadlineStatusDeferredVisibilityWkStatusToConverter")));
                deferredIcon.SetDynamicResource(VisualElement.StyleProperty, "WkSymbolLabelStyle");
                deferredIcon.SetDynamicResource(Label.TextColorProperty, "WkErrorColor");
                dueDateLayout.Children.Add(deferredIcon);

                var statusIcon = new Label
                {
                    Margin = new Thickness(8d, 0d, 0d, 0d),
                    FontSize = 14d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                };
                statusIcon.SetDynamicResource(VisualElement.StyleProperty, "WkSymbolLabelStyle");
                // The glyph and its colour are both chosen from TaskStatusID. The label has no
                // fixed Text.
                statusIcon.SetBinding(Label.TextProperty, new Binding("TaskStatusID", converter: GetConverter("TaskDeadlineStatusToIconConverter")));
                statusIcon.SetBinding(Label.TextColorProperty, new Binding("TaskStatusID", converter: GetConverter("TaskDeadlineStatusToColorConverter")));
                dueDateLayout.Children.Add(statusIcon);

                detailsGrid.Children.Add(dueDateLayout);
                contentGrid.Children.Add(detailsGrid);

                var menuButton = new SfButton
                {
                    AutomationId = "TaskFormPage_TasksDeadlinesItem_3DotsButton",
                    Text = "\uE415",
                };
                Grid.SetColumn(menuButton, 2);
                // The command is looked up on the nearest TaskFormPage ancestor's BindingContext
                // rather than on the row item, because the item does not carry the command. If the
                // row is not inside a TaskFormPage, no ancestor is found and the button has no
                // command.
                menuButton.SetBinding(
                    SfButton.CommandProperty,
                    new Binding("BindingContext.OpenMenuTasksCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(TaskFormPage))));
                // The path "." passes the row's item itself as the parameter, so the page-level
                // command knows which task was tapped.
                menuButton.SetBinding(SfButton.CommandParameterProperty, new Binding("."));
                menuButton.SetDynamicResource(VisualElement.StyleProperty, "SfButtonCaseOverviewStyle");
                menuButton.SetDynamicResource(SfButton.TextColorProperty, "AccentColor");
                contentGrid.Children.Add(menuButton);

                itemGrid.Children.Add(contentGrid);
                return itemGrid;
            }

            /// <summary>
            /// The lookup and cast happen on each call, so every key used above must already be
            /// registered in Application.Current.Resources before rows are built. Page-level
            /// resources are not searched, and a resource that is not an IValueConverter makes the
            /// cast throw InvalidCastException.
            /// </summary>
            private static IValueConverter GetConverter(string key)
            {
                return (IValueConverter)Application.Current.Resources[key];
            }
        }
    }
}
