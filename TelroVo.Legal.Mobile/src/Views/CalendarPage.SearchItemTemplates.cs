/*
 * Builds the item templates used by the calendar page's search results: a search-anywhere block
 * and one appointment row per item. Item controls bind their commands and search text through
 * PageRoot, so these values come from the page's view model and not from the list item's own
 * context. Captions come from the translation markup extension. Converters are looked up by key,
 * first in the page's resources and then in the application's.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Calendar page view.
    /// </summary>
    /// <seealso cref="WKContentPageBase" />
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>
        /// Builds the template offering a search across the whole app.
        /// </summary>
        private DataTemplate CreateSearchAnywhereTemplate()
        {
            return new DataTemplate(() =>
            {
                // The first row is 1 unit high and holds a spacer. The two auto-sized rows below
                // it hold the small and the big search-anywhere items.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                var spacer = new StackLayout { HeightRequest = 1d };
                Grid.SetRow(spacer, 0);
                grid.Children.Add(spacer);

                var searchAnywhereItem = new SearchAnywhereItem
                {
                    Title = Translate("General.Search.SearchAnywhere"),
                    Subtitle = Translate("General.Search.DidntFindWhatYouWereLookingFor")
                };
                Grid.SetRow(searchAnywhereItem, 1);
                // Visibility is bound to the page's SearchText through the IsNullOrEmptyConverter
                // resource. The big item in row 2 binds the same path through
                // IsNotNullOrEmptyConverter, so which item appears follows the search text.
                searchAnywhereItem.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.SearchText", converter: (IValueConverter)FindStaticResource("IsNullOrEmptyConverter"), source: PageRoot));
                // Both items bind the same page command, so either one opens the same global
                // search.
                searchAnywhereItem.SetBinding(
                    SearchAnywhereItem.OpenGlobalSearchCommandProperty,
                    new Binding("BindingContext.OpenGlobalSearchCommand", source: PageRoot));
                grid.Children.Add(searchAnywhereItem);

                var searchAnywhereBigItem = new SearchAnywhereBigItem();
                Grid.SetRow(searchAnywhereBigItem, 2);
                searchAnywhereBigItem.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.SearchText", converter: (IValueConverter)FindStaticResource("IsNotNullOrEmptyConverter"), source: PageRoot));
                searchAnywhereBigItem.SetBinding(
                    SearchAnywhereBigItem.OpenGlobalSearchCommandProperty,
                    new Binding("BindingContext.OpenGlobalSearchCommand", source: PageRoot));
                grid.Children.Add(searchAnywhereBigItem);

                return grid;
            });
        }

        private DataTemplate CreateAppointmentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var appointmentItem = new AppointmentItem();

                // The path "." hands the whole list item, the appointment itself, to the control.
                appointmentItem.SetBinding(AppointmentItem.AppointmentProperty, new Binding("."));
                // This is a fixed value rather than a binding, so every row shows the reference
                // name.
                appointmentItem.SetValue(AppointmentItem.IsVisibleReferenceNameProperty, true);
                // The source is PageRoot, so tap and menu commands resolve on the page's view
                // model rather than on the appointment.
                appointmentItem.SetBinding(AppointmentItem.TapItemCommandProperty, new Binding("BindingContext.EditAppointmentsCommand", source: PageRoot));
                appointmentItem.SetBinding(AppointmentItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuAppointmentsCommand", source: PageRoot));

                return appointmentItem;
            });
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with no service provider, and its result is cast to string.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Page resources win over application resources when both define the key. The method
        /// returns null when neither dictionary has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
