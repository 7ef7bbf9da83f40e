/*
 * Builds the case page's three-column layout and lets a toggle button switch which side panels are
 * shown, based on the view model's LeftPanelAvailable and RightPanelAvailable flags.
 * OnInitializeAsync sets the starting column widths and button look from those flags.
 * ButtonClicked either calls PanelOptions and then flips the flags, or asks the user which
 * right-hand panel to show. All three methods branch on the same test, RightPanelAvailable True or
 * LeftPanelAvailable False, so the button's look matches what the next tap will do.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CasePage : WKContentPageBase
    {
        protected override Task OnInitializeAsync()
        {
            // Component creation and the column set-up below run while holding a lock on a static
            // object, so they never overlap other code that locks the same object.
            lock (Syncfusion.ListView.XForms.SfListView.Padlock)
            {
                InitializeComponent();
                InitializeSpacer();

                SizeChanged += Windows_SizeChanged;

                BindingContext = ViewModel;

                // When the right panel is False, column 2 takes the remaining space, column 1
                // collapses to zero and the toggle button is hidden.
                if (ViewModel.RightPanelAvailable == BindingTrilean.False){
                        Columns.ColumnDefinitions[2].Width = GridLength.Star;
                        Columns.ColumnDefinitions[1].Width = new GridLength(0);
                        displayButton.IsVisible = false;
                    }

                // When only the right panel is available, columns 0 and 2 collapse and column 1
                // fills the page.
                if (ViewModel.LeftPanelAvailable == BindingTrilean.False && ViewModel.RightPanelAvailable == BindingTrilean.True){
                        Columns.ColumnDefinitions[0].Width = new GridLength(0);
                    
                        Columns.ColumnDefinitions[1].Width = GridLength.Star;
                        Columns.ColumnDefinitions[2].Width = new GridLength(0);
                        displayButton.IsVisible = true;
                    }
                
                // Here the toggle gets its active look: full opacity, switch on, and light text on
                // purple. Otherwise it gets a dimmed black-on-white look.
                if (ViewModel.RightPanelAvailable == BindingTrilean.True || ViewModel.LeftPanelAvailable == BindingTrilean.False){
        
                        displayButton.Opacity = 1;
                        rightOption.On = true;
                        displayButton.TextColor = Color.FromHex("#F8E5FF");
                        displayButton.BackgroundColor = Color.FromHex("#5E0D84");
                    }
                else{
                        displayButton.Opacity = 0.6;
                        rightOption.On = false;
                        displayButton.TextColor = Color.FromHex("#000000");
                        displayButton.BackgroundColor = Color.FromHex("#FFFFFF");
	                }
            }

            return base.OnInitializeAsync();
        }

        private async void ButtonClicked(object sender, EventArgs e)
        {
            // PanelOptions runs before the flags change, so it still sees the old values and takes
            // its first branch. The flags then become Right False and Left True, so the next tap
            // opens the action sheet instead.
            if (ViewModel.RightPanelAvailable == BindingTrilean.True || ViewModel.LeftPanelAvailable == BindingTrilean.False){
                 PanelOptions();
                
                ViewModel.RightPanelAvailable = BindingTrilean.False;
                ViewModel.LeftPanelAvailable = BindingTrilean.True;
            }
            else
            {
	            try
	            {
                    var result = await DisplayActionSheet("", "Cancel", "" ,"TOC", "Notes", "Annotation");
                    // DisplayActionSheet returns null when dismissed, so a null result and Cancel
                    // both leave the layout unchanged.
                    if (result != null && result != "Cancel")
                    {
                        // Notes and Annotation both show the right panel with notes, and only
                        // Annotation also shows the highlight layout. TOC hides the whole right
                        // panel.
                        if (result == "Notes")
                        {
                            RightNotesLayout.IsVisible = true;
                            RightHighlightLayout.IsVisible = false;
                            RightPanelLayout.IsVisible = true;
                        }
                        else if (result == "Annotation")
                        {
                            RightNotesLayout.IsVisible = true;
                            RightHighlightLayout.IsVisible = true;
                            RightPanelLayout.IsVisible = true;
                        }
                        else
                        {
                            RightPanelLayout.IsVisible = false;
                        }
                    }
		        }
                catch (Exception exc)
                {
                    // Errors from the sheet or the layout changes are shown in a message box
                    // instead of escaping the async void handler.
                    await this.ShowMessageBoxOkAsync(
                        exc.Message,
                        "ERROR",
                        "OK");
                }
            }
        }

        private void PanelOptions()
        {
            if (ViewModel.RightPanelAvailable == BindingTrilean.True || ViewModel.LeftPanelAvailable == BindingTrilean.False){
                    
                    Columns.ColumnDefinitions[0].Width = new GridLength(0);
                    RightTOCLayout.IsVisible = true;
                    displayButton.Opacity = 0.6;
                    rightOption.On = false;
                    displayButton.TextColor = Color.FromHex("#000000");
                    displayButton.BackgroundColor = Color.FromHex("#FFFFFF");

                }
                else{
                    RightTOCLayout.IsVisible = false;
                    RightNotesLayout.IsVisible = false;

                    displayButton.Opacity = 1;
                    rightOption.On = true;
                    displayButton.TextColor = Color.FromHex("#F8E5FF");
                    displayButton.BackgroundColor = Color.FromHex("#5E0D84");

                    if (ViewModel.RightPanelAvailable == BindingTrilean.False){
                        Columns.ColumnDefinitions[2].Width = GridLength.Star;
                        Columns.ColumnDefinitions[1].Width = new GridLength(0);
                        displayButton.IsVisible = false;
                    }
                    else{
                        // Column 2 gets a fixed width of (page width + 100) / 3. For example, a
                        // page width of 800 gives (800 + 100) / 3 = 300 units, and column 1 takes
                        // the rest.
                        Columns.ColumnDefinitions[2].Width = new GridLength((Width + 100)/3);
                        Columns.ColumnDefinitions[1].Width = GridLength.Star;
                        displayButton.IsVisible = true;
                    }

                }
                
        }
    }
}
