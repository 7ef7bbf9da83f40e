// Stand-in for DevExpress.XamarinForms.Scheduler.DayView (a paid control suite, not served here):
// the day view of DayCount days from Start. It shows each day's header (made by HeaderItemTemplate)
// and the appointments of its data storage that start that day: each made by AppointmentTemplate (an
// all-day one by AllDayAppointmentTemplate), bound to the appointment's item and label, or else one
// line (start time and subject). A tapped appointment raises Tap with that appointment's item. Its
// data storage takes the view's binding context, so the data source's AppointmentsSource may be
// bound; a change to that collection shows the days again.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Scheduler
{
    /// <summary>Names the properties of an appointment object that hold its id, start, end, subject, location, all-day flag and its label's colour and caption.</summary>
    public class AppointmentMappings
    {
        /// <summary>
        /// Appointments are listed in one plain stack under the day they start, with WorkTime and
        /// VisibleTime never read, whereas the DevExpress DayView places them on a time grid across
        /// the visible hours; in this stub an appointment that runs past midnight shows only under
        /// its start day.
        /// </summary>
        public string Id { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
        public string Location { get; set; }
        public string AllDay { get; set; }
        public string LabelColor { get; set; }
        public string LabelCaption { get; set; }
    }

    /// <summary>The label an appointment is shown with: its colour and caption.</summary>
    public class AppointmentLabel
    {
        public Color Color { get; set; }
        public string Caption { get; set; }
    }

    public class DateTimeRange
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    /// <summary>What a day's header is bound to: the day, whether it is today and its number.</summary>
    public class HeaderItemInfo
    {
        public DateTimeRange Interval { get; set; }
        public bool IsToday { get; set; }
        public string DayNumberText { get; set; }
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
        public AppointmentLabel Label { get; set; }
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
        public static readonly BindableProperty AppointmentTemplateProperty = BindableProperty.Create(nameof(AppointmentTemplate), typeof(DataTemplate), typeof(DayView), null, propertyChanged: (b, o, n) => ((DayView)b).ShowAppointments());
        public static readonly BindableProperty AllDayAppointmentTemplateProperty = BindableProperty.Create(nameof(AllDayAppointmentTemplate), typeof(DataTemplate), typeof(DayView), null, propertyChanged: (b, o, n) => ((DayView)b).ShowAppointments());
        public static readonly BindableProperty HeaderItemTemplateProperty = BindableProperty.Create(nameof(HeaderItemTemplate), typeof(DataTemplate), typeof(DayView), null, propertyChanged: (b, o, n) => ((DayView)b).ShowAppointments());

        public DateTime Start { get => (DateTime)GetValue(StartProperty); set => SetValue(StartProperty, value); }
        public int DayCount { get => (int)GetValue(DayCountProperty); set => SetValue(DayCountProperty, value); }
        public TimeSpanRange WorkTime { get => (TimeSpanRange)GetValue(WorkTimeProperty); set => SetValue(WorkTimeProperty, value); }
        public TimeSpanRange VisibleTime { get => (TimeSpanRange)GetValue(VisibleTimeProperty); set => SetValue(VisibleTimeProperty, value); }
        public SchedulerDataStorage DataStorage { get => (SchedulerDataStorage)GetValue(DataStorageProperty); set => SetValue(DataStorageProperty, value); }
        public DataTemplate AppointmentTemplate { get => (DataTemplate)GetValue(AppointmentTemplateProperty); set => SetValue(AppointmentTemplateProperty, value); }
        public DataTemplate AllDayAppointmentTemplate { get => (DataTemplate)GetValue(AllDayAppointmentTemplateProperty); set => SetValue(AllDayAppointmentTemplateProperty, value); }
        public DataTemplate HeaderItemTemplate { get => (DataTemplate)GetValue(HeaderItemTemplateProperty); set => SetValue(HeaderItemTemplateProperty, value); }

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
            var appointments = (source?.AppointmentsSource?.Cast<object>() ?? Enumerable.Empty<object>()).Select(appointment => new AppointmentInfo
            {
                Appointment = new AppointmentItem
                {
                    Id = Read(appointment, mappings?.Id),
                    Start = Read(appointment, mappings?.Start) as DateTime? ?? default,
                    End = Read(appointment, mappings?.End) as DateTime? ?? default,
                    Subject = Read(appointment, mappings?.Subject) as string,
                    Location = Read(appointment, mappings?.Location) as string,
                    AllDay = Read(appointment, mappings?.AllDay) as bool? ?? false,
                },
                Label = new AppointmentLabel { Color = Read(appointment, mappings?.LabelColor) as Color? ?? Color.Default, Caption = Read(appointment, mappings?.LabelCaption) as string },
            }).ToList();
            var lines = new StackLayout();
            for (var day = Start.Date; day < Start.Date.AddDays(DayCount); day = day.AddDays(1))
            {
                if (HeaderItemTemplate?.CreateContent() is View header)
                {
                    header.BindingContext = new HeaderItemInfo { Interval = new DateTimeRange { Start = day, End = day.AddDays(1) }, IsToday = day == DateTime.Today, DayNumberText = day.Day.ToString() };
                    lines.Children.Add(header);
                }
                foreach (var info in appointments.Where(info => info.Appointment.Start.Date == day))
                {
                    var item = info.Appointment;
                    var view = (item.AllDay ? AllDayAppointmentTemplate ?? AppointmentTemplate : AppointmentTemplate)?.CreateContent() as View ?? new Label { Text = $"{item.Start:g} {item.Subject}" };
                    view.BindingContext = info;
                    view.AutomationId = $"Appointment_{item.Id}";
                    view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Tap?.Invoke(this, new SchedulerGestureEventArgs { AppointmentInfo = info })) });
                    lines.Children.Add(view);
                }
            }
            Content = lines;
        }

        private static object Read(object appointment, string property) => property == null ? null : appointment.GetType().GetProperty(property)?.GetValue(appointment);
    }
}
