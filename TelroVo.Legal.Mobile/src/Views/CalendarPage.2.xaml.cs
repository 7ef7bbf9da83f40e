/*
 * Attaches the agenda header when the page appears, then, with a header indicator shown, selects
 * the calendar day of the first listed appointment.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CalendarPage : WKContentPageBase
    {
        #region Overrides

        public override async void OnAppearing()
        {
            AgendaListView.HeaderTemplate = AgendaHeaderTemplate;

            vm.HeaderIndicatorIsVisible = true;

            try
            {
                // The as cast gives null for any other item type, which skips the selection.
                var firstItem = (AgendaListView?.DataSource?.DisplayItems[0] as AgendaAppointment);

                if (firstItem != null)
                {
                    var appointment = firstItem.App?.StartingDateTime;
                    if (appointment.HasValue)
                    {
                        await SelectedCalendarDayAsync(appointment.Value, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Lookup and selection errors go to the view model instead of escaping this async
                // void method.
                await vm.ShowErrorAsync(ex, null, false);
            }
            finally
            {
                // Runs even on failure, so the indicator does not stay visible.
                vm.HeaderIndicatorIsVisible = false;
            }

            base.OnAppearing();
        }

        #endregion
    }
}
