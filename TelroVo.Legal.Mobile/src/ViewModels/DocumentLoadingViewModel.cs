/*
 * A transit page: after the base entry logic runs, it stays put while a notification exists.
 * Otherwise it removes itself from the stack and goes to the "//main" route.
 */
using System;
using NotificationService = TelroVo.Core.Mobile.Abstractions.Services.Notifications.NotificationService;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class DocumentLoadingViewModel : WKViewModelLegalBase
    {
        public DocumentLoadingViewModel()
        {
        }


        public override async void OnEntered(object parameter)
        {
            base.OnEntered(parameter);

            if (NotificationService.ExistsNotification())
            {
                return;
            }

            await NavigationService.GoBackAsync();
            await NavigationService.NavigateToAsync("//main");
        }
    }
}
