/*
 * A Xamarin.Forms view for an accordion section header that exposes a title, an open state and an
 * error flag as bindable properties for callers to set or bind.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class AccordionHeader : ContentView
    {
        /// <summary>
        /// One-way by default, so bound values flow into the header but are never written back to
        /// the source. The empty-string default means Title starts as an empty string rather than
        /// null.
        /// </summary>
        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(AccordionHeader.Title), typeof(string), typeof(AccordionHeader), string.Empty, BindingMode.OneWay);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Opened starts false until a caller sets or binds it.
        /// </summary>
        public static BindableProperty OpenedProperty = BindableProperty.Create(nameof(AccordionHeader.Opened), typeof(bool), typeof(AccordionHeader), default(bool), BindingMode.OneWay);

        public bool Opened
        {
            get { return (bool)GetValue(OpenedProperty); }
            set { SetValue(OpenedProperty, value); }
        }

        public static BindableProperty HasErrorProperty = BindableProperty.Create(nameof(AccordionHeader.HasError), typeof(bool), typeof(AccordionHeader), default(bool), BindingMode.OneWay);

        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        public AccordionHeader()
        {
            // Builds the child elements from the paired XAML, so it has to run before the view is
            // used.
            InitializeComponent();
        }
    }
}
