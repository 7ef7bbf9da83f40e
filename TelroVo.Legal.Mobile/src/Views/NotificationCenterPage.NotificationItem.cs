/*
 * Builds in code the controls for one notification row: a divider, then a two-column, five-row
 * grid with the date and type line, the message, a tappable subject, the reminder details, a
 * tappable case reference and a dismiss button in the right column. Every control binds to the
 * notification item as its binding context. The tap commands instead bind through the element
 * named "PageRoot" to properties of the page's own BindingContext. Styles and converters are
 * looked up by key through FindResource, which checks the page's resources before the
 * application's.
 */
using Syncfusion.XForms.EffectsView;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class NotificationCenterPage : WKContentPageBase
    {

        /// <summary>
        /// Creates a new, separate tree on each call, so no two rows share controls; the value
        /// handed back as object is the outer StackLayout.
        /// </summary>
        private object LoadDataTemplate()
        {
            // Each command binding below uses this element as its source, so the path
            // "BindingContext.X" reaches the page's bound object rather than the row's item.
            var pageRoot = this.FindByName<Element>("PageRoot");

            var itemLayout = new StackLayout
            {
                Spacing = 0
            };

            // Divider
            var divider = new BoxView
            {
                Margin = new Thickness(16, 0, 16, 0)
            };
            Grid.SetRow(divider, 0);
            // IsFirstItem goes through the BooleanNegationConverter resource, so the separator is
            // tied to whether the row is first in the list.
            divider.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFirstItem", converter: FindResource<IValueConverter>("BooleanNegationConverter")));
            divider.Style = FindResource<Style>("HorizontalSeparatorStyle");
            itemLayout.Children.Add(divider);

            var containerView = new Grid
            {
                Padding = new Thickness(16, 12, 16, 12),
                RowSpacing = 0
            };

            // The star column takes the content's width and the Auto column sizes to the dismiss
            // button placed in column 1.
            containerView.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = GridLength.Auto },
            };
            // Rows, top to bottom: 0 date and type, 1 message, 2 subject, 3 reminder details, 4
            // case reference; Auto heights let a hidden control's row shrink.
            containerView.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
            };

            // Creation date and notification type
            var typeContainer = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(typeContainer, 0);
            Grid.SetColumn(typeContainer, 0);
            Grid.SetColumnSpan(typeContainer, 2);

            var labelCreationDate = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            // When CreationDate is null or empty the date label is hidden and only the type label
            // stays in the line.
            labelCreationDate.SetBinding(VisualElement.IsVisibleProperty, new Binding("CreationDate", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            labelCreationDate.Style = FindResource<Style>("WkBaseLabelRegular12GrayStyle");
            labelCreationDate.SetBinding(Label.TextProperty, new Binding("CreationDate", converter: FindResource<IValueConverter>("LocalDateTimeConverter_dd_MMM_yyy_hh_mm")));
            typeContainer.Children.Add(labelCreationDate);

            var labelNotificationType = new Label
            {
                HorizontalOptions = LayoutOptions.End
            };
            labelNotificationType.Style = FindResource<Style>("WkBaseLabelRegular12GrayStyle");
            // The path "." hands the whole item to the converter, so the title can be chosen from
            // any of its properties.
            labelNotificationType.SetBinding(Label.TextProperty, new Binding(".", converter: FindResource<IValueConverter>("NotificationTypeToTitleConverter")));
            typeContainer.Children.Add(labelNotificationType);

            containerView.Children.Add(typeContainer);

            // Notification message
            var notificationTitleLabel = new Label
            {
                Padding = new Thickness(0, 8, 0, 0)
            };
            Grid.SetRow(notificationTitleLabel, 1);
            // Visibility follows Event.Reminder.Subject, while the text is built from the whole
            // item by NotificationTypeToMessageConverter.
            notificationTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.Reminder.Subject", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            notificationTitleLabel.Style = FindResource<Style>("WkLabelMedium14BlackStyle");
            notificationTitleLabel.SetBinding(Label.TextProperty, new Binding(".", converter: FindResource<IValueConverter>("NotificationTypeToMessageConverter")));
            containerView.Children.Add(notificationTitleLabel);

            // Reminder details
            var reminderMessageContainer = new StackLayout
            {
                Spacing = 0
            };
            // Placed in row 3, below the subject in row 2, even though it is added to the grid
            // before the subject.
            Grid.SetRow(reminderMessageContainer, 3);

            var reminderMessageLabel = new Label();
            reminderMessageLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.Reminder.ReminderMessage", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            reminderMessageLabel.Style = FindResource<Style>("WkLabelRegular14BlackStyle");
            reminderMessageLabel.SetBinding(Label.TextProperty, new Binding("Event.Reminder.ReminderMessage"));
            reminderMessageContainer.Children.Add(reminderMessageLabel);

            var dateTimesLabel = new Label();
            dateTimesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.Reminder.StartDate", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            dateTimesLabel.Style = FindResource<Style>("WkLabelRegular14GrayStyle");
            // Both dates go to one multi-value converter to produce a single interval text; only
            // StartDate decides whether the label shows.
            var dateTimesBinding = new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("LocalIntervalDateTimesConverter")
            };
            dateTimesBinding.Bindings.Add(new Binding("Event.Reminder.StartDate"));
            dateTimesBinding.Bindings.Add(new Binding("Event.Reminder.EndDate"));
            dateTimesLabel.SetBinding(Label.TextProperty, dateTimesBinding);
            reminderMessageContainer.Children.Add(dateTimesLabel);

            var locationLabel = new Label();
            locationLabel.Style = FindResource<Style>("WkLabelRegular14GrayStyle");
            locationLabel.SetBinding(Label.TextProperty, new Binding("Event.Reminder.Location"));
            // With ConditionType All the result is true only when every inner binding yields true,
            // so the location shows only when the reminder message is empty and a location is
            // present.
            var locationVisibilityBinding = new MultiBinding
            {
                Converter = new VariableMultiValueConverter
                {
                    ConditionType = MultiBindingCondition.All
                }
            };
            locationVisibilityBinding.Bindings.Add(new Binding("Event.Reminder.ReminderMessage", converter: FindResource<IValueConverter>("IsNullOrEmptyConverter")));
            locationVisibilityBinding.Bindings.Add(new Binding("Event.Reminder.Location", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            locationLabel.SetBinding(VisualElement.IsVisibleProperty, locationVisibilityBinding);
            reminderMessageContainer.Children.Add(locationLabel);

            containerView.Children.Add(reminderMessageContainer);

            // Whole item tap
            var itemTapView = new SfEffectsView
            {
                Margin = new Thickness(-16)
            };
            Grid.SetRow(itemTapView, 0);
            // Spanning all five rows and both columns makes any tap on the row run the edit
            // command. The subject, case and dismiss views are added after it, so they sit above
            // it and take their own taps.
            Grid.SetRowSpan(itemTapView, 5);
            Grid.SetColumn(itemTapView, 0);
            Grid.SetColumnSpan(itemTapView, 2);
            // The command comes from the page's BindingContext, and the parameter "." below passes
            // the tapped item to it.
            itemTapView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.OpenEditAppointmentHearingCommand", source: pageRoot));
            itemTapView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
            containerView.Children.Add(itemTapView);

            // Appointment / hearing subject
            var subjectContainer = new SfEffectsView
            {
                Margin = new Thickness(0, 12, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(subjectContainer, 2);
            subjectContainer.Style = FindResource<Style>("WkSfEffectsViewStyle");
            // Tapping the subject runs the same command as tapping the whole row.
            subjectContainer.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.OpenEditAppointmentHearingCommand", source: pageRoot));
            subjectContainer.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

            var subjectLabel = new Label();
            subjectLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.Reminder.Subject", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            subjectLabel.Style = FindResource<Style>("WkLabelMedium14AccentStyle");
            subjectLabel.SetBinding(Label.TextProperty, new Binding("Event.Reminder.Subject"));
            subjectContainer.Content = subjectLabel;
            containerView.Children.Add(subjectContainer);

            // Case reference
            var sourceContainer = new SfEffectsView
            {
                Margin = new Thickness(0, 8, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(sourceContainer, 4);
            // Hidden when ReferenceName is null or empty, which also removes the tap target for
            // OpenCaseCommand.
            sourceContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.Reminder.ReferenceName", converter: FindResource<IValueConverter>("IsNotNullOrEmptyConverter")));
            sourceContainer.Style = FindResource<Style>("WkSfEffectsViewStyle");
            sourceContainer.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.OpenCaseCommand", source: pageRoot));
            sourceContainer.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

            var sourceNameLabel = new Label();
            sourceNameLabel.Style = FindResource<Style>("WkLabelRegular14AccentStyle");
            sourceNameLabel.SetBinding(Label.TextProperty, new Binding("Event.Reminder.ReferenceName"));
            sourceContainer.Content = sourceNameLabel;
            containerView.Children.Add(sourceContainer);

            // Dismiss button
            var dismissButtonContainer = new SfEffectsView
            {
                Margin = new Thickness(0, 0, 0, -12),
                AutomationId = "NotificationCenterPage_Item_DismissButton",
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(dismissButtonContainer, 0);
            // Spanning all rows in the Auto column, together with End alignment, keeps the button
            // at the bottom right however many rows are visible.
            Grid.SetRowSpan(dismissButtonContainer, 5);
            Grid.SetColumn(dismissButtonContainer, 1);
            dismissButtonContainer.Style = FindResource<Style>("WkSfEffectsViewStyle");
            // The item passed as parameter lets the page's DismissNotificationCommand act on this
            // row's notification.
            dismissButtonContainer.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.DismissNotificationCommand", source: pageRoot));
            dismissButtonContainer.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
            dismissButtonContainer.VerticalOptions = LayoutOptions.End;

            var dismissIcon = new Label();
            dismissIcon.Style = FindResource<Style>("WkNotificationDeleteIconStyle");
            // The icon has no text or binding of its own; everything it shows comes from the
            // WkNotificationDeleteIconStyle resource.
            dismissButtonContainer.Content = dismissIcon;
            containerView.Children.Add(dismissButtonContainer);

            itemLayout.Children.Add(containerView);

            return itemLayout;
        }

        /// <summary>
        /// Looks in the page's Resources first and then in Application.Current.Resources when an
        /// application exists. A missing key yields default(T), null for styles and converters, so
        /// the control keeps a null style or its binding runs without a converter. A value of the
        /// wrong type makes the cast throw.
        /// </summary>
        private T FindResource<T>(string key)
        {
            // The second lookup runs only when the first fails, because of short-circuiting, and
            // it writes into the same value variable.
            if (Resources.TryGetValue(key, out var value)
                || (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value)))
            {
                return (T)value;
            }

            return default;
        }
    }
}
