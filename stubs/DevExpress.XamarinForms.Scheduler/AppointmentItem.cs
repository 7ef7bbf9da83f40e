// Stand-in for DevExpress.XamarinForms.Scheduler.AppointmentItem: the scheduler's item for one
// appointment of its data source, which it hands to the commands of a tapped appointment.
namespace DevExpress.XamarinForms.Scheduler
{
    public class AppointmentItem
    {
        public object Id { get; set; }
    }
}
