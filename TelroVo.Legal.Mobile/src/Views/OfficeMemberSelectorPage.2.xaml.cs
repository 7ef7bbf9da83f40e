/*
 * Passes an item picked in the autosuggest box to the page's SelectedItemCommand, running the
 * command only when it accepts that item.
 */
using DevExpress.XamarinForms.Editors;
using Microsoft.Extensions.Logging;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class OfficeMemberSelectorPage
    {

        private void AutoSuggestBox_OnItemSelected(object sender, AutoSuggestBoxItemSelectedEventArgs e)
        {
            // An item the command refuses is silently ignored rather than executed.
            if (this.SelectedItemCommand.CanExecute(e.SelectedItem))
            {
                this.SelectedItemCommand.Execute(e.SelectedItem);
            }
        }
    }
}
