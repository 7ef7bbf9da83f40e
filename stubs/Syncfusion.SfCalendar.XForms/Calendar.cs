// Stand-in for Syncfusion.SfCalendar.XForms (a licensed control suite, not to be used here): the
// calendar's day markers and view modes.
using System;
using System.Collections.ObjectModel;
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
}
