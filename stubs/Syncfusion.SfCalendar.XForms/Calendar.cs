// Stand-in for Syncfusion.SfCalendar.XForms (a licensed control suite, not to be used here): the
// calendar's day markers and view modes, and the calendar itself: it shows the days of the weeks in
// view (a day with a marker of DataSource is starred while indicators are shown), a tapped day is told of and selected.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    public enum ViewMode
    {
        MonthView,
        YearView,
        Decade,
        Century
    }

    /// <summary>A marker shown on the days from StartTime to EndTime.</summary>
    public class CalendarInlineEvent
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public Color Color { get; set; }
        public string Subject { get; set; }
    }

    public class CalendarEventCollection : ObservableCollection<CalendarInlineEvent>
    {
    }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public class CalendarTappedEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    public class SfCalendar : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(SfCalendar), null, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SfCalendar)b).SelectionChanged?.Invoke(b, new SelectionChangedEventArgs()));
        public static readonly BindableProperty DisplayDateProperty = BindableProperty.Create(nameof(DisplayDate), typeof(DateTime), typeof(SfCalendar), DateTime.Today, propertyChanged: (b, o, n) => ((SfCalendar)b).ShowDays());
        public static readonly BindableProperty NumberOfWeeksInViewProperty = BindableProperty.Create(nameof(NumberOfWeeksInView), typeof(int), typeof(SfCalendar), 6, propertyChanged: (b, o, n) => ((SfCalendar)b).ShowDays());
        public static readonly BindableProperty ViewModeProperty = BindableProperty.Create(nameof(ViewMode), typeof(ViewMode), typeof(SfCalendar), ViewMode.MonthView, BindingMode.TwoWay);
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(CalendarEventCollection), typeof(SfCalendar), null, propertyChanged: (b, o, n) => ((SfCalendar)b).Watch((CalendarEventCollection)o, (CalendarEventCollection)n));
        public static readonly BindableProperty MaximumEventIndicatorCountProperty = BindableProperty.Create(nameof(MaximumEventIndicatorCount), typeof(int), typeof(SfCalendar), 1, propertyChanged: (b, o, n) => ((SfCalendar)b).ShowDays());

        public SfCalendar()
        {
            ShowDays();
        }

        public DateTime? SelectedDate { get => (DateTime?)GetValue(SelectedDateProperty); set => SetValue(SelectedDateProperty, value); }
        public DateTime DisplayDate { get => (DateTime)GetValue(DisplayDateProperty); set => SetValue(DisplayDateProperty, value); }
        public int NumberOfWeeksInView { get => (int)GetValue(NumberOfWeeksInViewProperty); set => SetValue(NumberOfWeeksInViewProperty, value); }
        public ViewMode ViewMode { get => (ViewMode)GetValue(ViewModeProperty); set => SetValue(ViewModeProperty, value); }
        public CalendarEventCollection DataSource { get => (CalendarEventCollection)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public int MaximumEventIndicatorCount { get => (int)GetValue(MaximumEventIndicatorCountProperty); set => SetValue(MaximumEventIndicatorCountProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<CalendarTappedEventArgs> OnCalendarTapped;

        /// <summary>Brings the date's weeks into view.</summary>
        public void NavigateTo(DateTime date) => DisplayDate = date;

        /// <summary>Draws the weeks in view again.</summary>
        public void Refresh() => ShowDays();

        /// <summary>The days are drawn again whenever the markers change.</summary>
        private void Watch(CalendarEventCollection old, CalendarEventCollection markers)
        {
            if (old != null)
            {
                old.CollectionChanged -= OnMarkersChanged;
            }
            if (markers != null)
            {
                markers.CollectionChanged += OnMarkersChanged;
            }
            ShowDays();
        }

        private void OnMarkersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => ShowDays();

        /// <summary>Shows the days of the weeks in view, from the week of DisplayDate (of its month's first week when a whole month is in view).</summary>
        private void ShowDays()
        {
            var from = NumberOfWeeksInView >= 6 ? new DateTime(DisplayDate.Year, DisplayDate.Month, 1) : DisplayDate.Date;
            from = from.AddDays(-(int)from.DayOfWeek);
            var days = new FlexLayout { Wrap = Xamarin.Forms.FlexWrap.Wrap };
            for (var day = from; day < from.AddDays(7 * NumberOfWeeksInView); day = day.AddDays(1))
            {
                var date = day;
                var marked = MaximumEventIndicatorCount > 0 && DataSource?.Any(e => e.StartTime.Date <= date && date <= e.EndTime.Date) == true;
                var label = new Label { Text = date.Day + (marked ? "*" : string.Empty), AutomationId = date.ToString("yyyy-MM-dd") };
                label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
                {
                    OnCalendarTapped?.Invoke(this, new CalendarTappedEventArgs { DateTime = date });
                    SelectedDate = date;
                }) });
                days.Children.Add(label);
            }
            Content = days;
        }
    }
}
