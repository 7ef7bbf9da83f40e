// Stand-in for DevExpress.XamarinForms.Scheduler (a paid control suite, not served here): the time
// range the day views show and mark as working time.
using System;

namespace DevExpress.XamarinForms.Scheduler
{
    public struct TimeSpanRange
    {
        public TimeSpanRange(TimeSpan start, TimeSpan end)
        {
            Start = start;
            End = end;
        }

        public TimeSpan Start { get; }
        public TimeSpan End { get; }
    }
}
