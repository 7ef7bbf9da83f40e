/*
 * Builds a DataTemplate whose views are padded Labels, styled by the selected-item style key and
 * showing each bound item's Description.
 */
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        private const string SelectedItemStyleKey = "WKSelectedItem";

        private DataTemplate CreateDescriptionTemplate()
        {
            // The factory runs once per created view, so items never share a Label.
            return new DataTemplate(CreateDescriptionLabel);
        }

        private object CreateDescriptionLabel()
        {
            var label = new Label
            {
                Margin = new Thickness(16d, 16d, 16d, 16d)
            };
            label.Style = FindStyle(SelectedItemStyleKey);
            // The path resolves against the BindingContext the template assigns.
            label.SetBinding(Label.TextProperty, "Description");
            return label;
        }

    }
}
