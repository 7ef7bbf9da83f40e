/*
 * Keeps the pill input's scroll area showing its newest row and focuses its text field just after
 * the page appears. Each height change of the input triggers an animated scroll to the end of the
 * pill stack.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseSearchChipsPage : WKContentPageBase
    {
        public BaseSearchChipsPage()
        {
            InitializeComponent();
            this.PartecipantsPillsInput.PropertyChanged += PartecipantsPillsInput_PropertyChanged;
        }

        private async void PartecipantsPillsInput_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only height changes scroll, so other property changes leave the position alone.
            if (e.PropertyName == "Height")
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Android scrolls to a y coordinate equal to the stack's full height.
                    await PartecipantsPillScroll.ScrollToAsync(0, PartecipantsPillStack.Height, true);
                }
                else
                {
                    await Task.Delay(10);
                    await PartecipantsPillScroll.ScrollToAsync(PartecipantsPillStack, ScrollToPosition.End, true);
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Focus is set 100 ms after the base appearing logic runs.
            await Task.Delay(100);
            PartecipantsPillsInput.FocusedTextEdit();
        }
    }
}
