// Stand-in for DevExpress.XamarinForms.Scheduler.DayView (a paid control suite, not served here):
// the day view of DayCount days from Start. It shows the appointments of its data storage that
// start in those days, one line each (start time and subject), and a tapped appointment raises Tap
// with that appointment's item. Its data storage takes the view's binding context, so the data
// source's AppointmentsSource may be bound; a change to that collection shows the days again.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Scheduler
{
    /// <summary>Names the properties of an appointment object that hold its id, start, end and subject.</summary>
    public class AppointmentMappings
    {
        public string Id { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
    }

    public class DataSource : BindableObject
    {
        public static readonly BindableProperty AppointmentsSourceProperty = BindableProperty.Create(nameof(AppointmentsSource), typeof(IEnumerable), typeof(DataSource), null, propertyChanged: (b, o, n) =>
        {
            var source = (DataSource)b;
            if (o is INotifyCollectionChanged old)
            {
                old.CollectionChanged -= source.OnAppointmentsChanged;
            }
            if (n is INotifyCollectionChanged changing)
            {
                changing.CollectionChanged += source.OnAppointmentsChanged;
            }
            source.Changed?.Invoke(source, EventArgs.Empty);
        });

        public IEnumerable AppointmentsSource { get => (IEnumerable)GetValue(AppointmentsSourceProperty); set => SetValue(AppointmentsSourceProperty, value); }
        public AppointmentMappings AppointmentMappings { get; set; }

        internal event EventHandler Changed;

        private void OnAppointmentsChanged(object sender, NotifyCollectionChangedEventArgs e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class SchedulerDataStorage : BindableObject
    {
        private DataSource dataSource;

        public DataSource DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                SetInheritedBindingContext(value, BindingContext);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (dataSource != null)
            {
                SetInheritedBindingContext(dataSource, BindingContext);
            }
        }
    }

    public class AppointmentInfo
    {
        public AppointmentItem Appointment { get; set; }
    }

    public class SchedulerGestureEventArgs : EventArgs
    {
        public AppointmentInfo AppointmentInfo { get; set; }
    }

    public class DayView : ContentView
    {
        public static readonly BindableProperty StartProperty = BindableProperty.Create(nameof(Start), typeof(DateTime), typeof(DayView), DateTime.Today, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((DayView)b).ShowAppointments());
        public static readonly BindableProperty DayCountProperty = BindableProperty.Create(nameof(DayCount), typeof(int), typeof(DayView), 1, propertyChanged: (b, o, n) => ((DayView)b).ShowAppointments());
        public static readonly BindableProperty WorkTimeProperty = BindableProperty.Create(nameof(WorkTime), typeof(TimeSpanRange), typeof(DayView), new TimeSpanRange(TimeSpan.FromHours(9), TimeSpan.FromHours(18)));
        public static readonly BindableProperty VisibleTimeProperty = BindableProperty.Create(nameof(VisibleTime), typeof(TimeSpanRange), typeof(DayView), new TimeSpanRange(TimeSpan.Zero, TimeSpan.FromDays(1)));
        public static readonly BindableProperty DataStorageProperty = BindableProperty.Create(nameof(DataStorage), typeof(SchedulerDataStorage), typeof(DayView), null, propertyChanged: (b, o, n) => ((DayView)b).SetDataStorage((SchedulerDataStorage)o, (SchedulerDataStorage)n));

        public DateTime Start { get => (DateTime)GetValue(StartProperty); set => SetValue(StartProperty, value); }
        public int DayCount { get => (int)GetValue(DayCountProperty); set => SetValue(DayCountProperty, value); }
        public TimeSpanRange WorkTime { get => (TimeSpanRange)GetValue(WorkTimeProperty); set => SetValue(WorkTimeProperty, value); }
        public TimeSpanRange VisibleTime { get => (TimeSpanRange)GetValue(VisibleTimeProperty); set => SetValue(VisibleTimeProperty, value); }
        public SchedulerDataStorage DataStorage { get => (SchedulerDataStorage)GetValue(DataStorageProperty); set => SetValue(DataStorageProperty, value); }

        public event EventHandler<SchedulerGestureEventArgs> Tap;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (DataStorage != null)
            {
                SetInheritedBindingContext(DataStorage, BindingContext);
            }
        }

        private void SetDataStorage(SchedulerDataStorage old, SchedulerDataStorage storage)
        {
            if (old?.DataSource != null)
            {
                old.DataSource.Changed -= OnDataChanged;
            }
            if (storage != null)
            {
                SetInheritedBindingContext(storage, BindingContext);
                if (storage.DataSource != null)
                {
                    storage.DataSource.Changed += OnDataChanged;
                }
            }
            ShowAppointments();
        }

        private void OnDataChanged(object sender, EventArgs e) => ShowAppointments();

        private void ShowAppointments()
        {
            var source = DataStorage?.DataSource;
            var mappings = source?.AppointmentMappings;
            var lines = new StackLayout();
            foreach (var appointment in source?.AppointmentsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var item = new AppointmentItem
                {
                    Id = Read(appointment, mappings?.Id),
                    Start = Read(appointment, mappings?.Start) as DateTime? ?? default,
                    End = Read(appointment, mappings?.End) as DateTime? ?? default,
                    Subject = Read(appointment, mappings?.Subject) as string,
                };
                if (item.Start.Date < Start.Date || item.Start.Date >= Start.Date.AddDays(DayCount))
                {
                    continue;
                }
                var line = new Label { Text = $"{item.Start:g} {item.Subject}", AutomationId = $"Appointment_{item.Id}" };
                line.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Tap?.Invoke(this, new SchedulerGestureEventArgs { AppointmentInfo = new AppointmentInfo { Appointment = item } })) });
                lines.Children.Add(line);
            }
            Content = lines;
        }

        private static object Read(object appointment, string property) => property == null ? null : appointment.GetType().GetProperty(property)?.GetValue(appointment);
    }
}
