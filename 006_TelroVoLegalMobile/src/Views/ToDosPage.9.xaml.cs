using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("ToDos", typeof(ToDosViewModel))]
    public partial class ToDosPage : WKContentPageBase
    {
        private DataTemplate CreateDescriptionTemplate()
        {
            // The factory runs once per displayed item, so each row gets its own label bound to
            // that item's Description.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    Margin = new Thickness(16, 16, 16, 16),
                    Style = FindStyle("WKSelectedItem")
                };
                label.SetBinding(Label.TextProperty, "Description");
                return label;
            });
        }

        /// <summary>
        /// Looks up a style by key, checking the page's own resources before the application's, so
        /// a page-level style overrides the app-wide one. Returns null when neither has the key or
        /// the entry is not a Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            var application = Application.Current;
            // Application.Current can be null when no app instance exists yet.
            if (application?.Resources != null && application.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            return null;
        }
    }
}
