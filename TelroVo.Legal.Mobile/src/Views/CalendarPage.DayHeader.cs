/*
 * Builds, in code, the header shown above each day column of the calendar schedule: a day name
 * over a 28-unit number cell. The header's height and visibility follow the page view model's
 * schedule view type, while its day name, day number and today highlight bind to the day object
 * set as the header's own binding context. Every style, color and converter is fetched through
 * GetResource, which checks the page's resources before the application's.
 */
using System.Diagnostics.CodeAnalysis;

using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Represents a calendar page.
    /// </summary>
    [SuppressMessage("Design", "CA1515:Consider making public types internal", Justification = "Allow for view discovery")]
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>
        /// Builds the header shown above each day column of the schedule.
        /// </summary>
        private Grid CreateDayHeaderTemplate()
        {
            var grid = new Grid
            {
                Padding = new Thickness(0, 8, 0, 12),
                RowSpacing = 8,
                VerticalOptions = LayoutOptions.Start,
            };
            // Two star columns around a fixed 28-unit column center that column, and with the
            // 28-unit second row they form a 28 by 28 cell for the day number.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(28) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(28) });

            // The source is the page itself, so this path reaches the page's view model rather
            // than the day object the header is bound to.
            grid.SetBinding(
                VisualElement.HeightRequestProperty,
                new Binding(
                    "BindingContext.CurrentScheduleViewType",
                    converter: (IValueConverter)GetResource("CalendarVisibileThreeDayHeightConverter"),
                    source: this));

            // The toolkit converter with ConditionType Any yields true when any child binding's
            // value is true, so the header shows if either the three-day or the five-day converter
            // reports true.
            var visibility = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
            };
            visibility.Bindings.Add(new Binding(
                "BindingContext.CurrentScheduleViewType",
                converter: (IValueConverter)GetResource("CalendarVisibileThreeDayConverter"),
                source: this));
            visibility.Bindings.Add(new Binding(
                "BindingContext.CurrentScheduleViewType",
                converter: (IValueConverter)GetResource("CalendarVisibileFiveDayConverter"),
                source: this));
            grid.SetBinding(VisualElement.IsVisibleProperty, visibility);

            var dayNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("WkCaseOverviewMedium12GrayStyle"),
            };
            Grid.SetRow(dayNameLabel, 0);
            Grid.SetColumn(dayNameLabel, 0);
            Grid.SetColumnSpan(dayNameLabel, 3);
            // With no explicit source, this binding, like the IsToday and DayNumberText bindings
            // below, resolves against the header's own binding context.
            dayNameLabel.SetBinding(
                Label.TextProperty,
                new Binding("Interval.Start.DayOfWeek", converter: (IValueConverter)GetResource("DayNameTranslationConverter")));
            grid.Children.Add(dayNameLabel);

            // Two frame and label pairs share the centered cell; IsToday shows one pair and its
            // negation the other, so exactly one pair is visible for a given day.
            var todayFrame = new Frame
            {
                BackgroundColor = (Color)GetResource("WkBlue1"),
            };
            Grid.SetRow(todayFrame, 1);
            Grid.SetColumn(todayFrame, 1);
            todayFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsToday"));
            todayFrame.Style = (Style)GetResource("WkCalendarNameDayFramseStyle");
            // The frame is added before its label, so the label is drawn on top of it.
            grid.Children.Add(todayFrame);

            var todayNumberLabel = new Label();
            Grid.SetRow(todayNumberLabel, 1);
            Grid.SetColumn(todayNumberLabel, 1);
            todayNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsToday"));
            todayNumberLabel.Style = (Style)GetResource("WkCalendarNumberDayLabelStyle");
            todayNumberLabel.SetBinding(Label.TextProperty, new Binding("DayNumberText"));
            // White text is set after the style is applied, so it overrides any text color the
            // style sets.
            todayNumberLabel.TextColor = Color.White;
            grid.Children.Add(todayNumberLabel);

            var otherDayFrame = new Frame
            {
                BackgroundColor = Color.White,
            };
            Grid.SetRow(otherDayFrame, 1);
            Grid.SetColumn(otherDayFrame, 1);
            otherDayFrame.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding("IsToday", converter: (IValueConverter)GetResource("BooleanNegationConverter")));
            otherDayFrame.Style = (Style)GetResource("WkCalendarNameDayFramseStyle");
            grid.Children.Add(otherDayFrame);

            var otherDayNumberLabel = new Label();
            Grid.SetRow(otherDayNumberLabel, 1);
            Grid.SetColumn(otherDayNumberLabel, 1);
            otherDayNumberLabel.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding("IsToday", converter: (IValueConverter)GetResource("BooleanNegationConverter")));
            otherDayNumberLabel.Style = (Style)GetResource("WkCalendarNumberDayLabelStyle");
            otherDayNumberLabel.SetBinding(Label.TextProperty, new Binding("DayNumberText"));
            // As with the today label, this color is set after the style and takes precedence over
            // it.
            otherDayNumberLabel.TextColor = (Color)GetResource("WkBlack");
            grid.Children.Add(otherDayNumberLabel);

            return grid;
        }

        /// <summary>
        /// Looks up a resource in the page resources, then in the application resources.
        /// </summary>
        private object GetResource(string key)
        {
            // Page resources win over application resources that share a key; the null check
            // covers a page with no resource dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Callers cast the result directly, so a resource of the wrong type makes that cast
            // throw when the header is built.
            return Application.Current.Resources[key];
        }
    }
}
