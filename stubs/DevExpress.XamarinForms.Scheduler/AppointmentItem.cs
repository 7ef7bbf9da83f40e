// Stand-in for DevExpress.XamarinForms.Scheduler.AppointmentItem: the scheduler's item for one
// appointment of its data source, which it hands to the commands of a tapped appointment.
using System;

namespace DevExpress.XamarinForms.Scheduler
{
    public class AppointmentItem
    {
        public object Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Subject { get; set; }
        public string Location { get; set; }
        public bool AllDay { get; set; }
    }
}
