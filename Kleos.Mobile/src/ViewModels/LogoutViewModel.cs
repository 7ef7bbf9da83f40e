/*
 * Local sign-out. It broadcasts LogoutCompletedMessage, pauses, clears the identity session and
 * returns to the navigation root, with IsBusy raised throughout.
 */
using Kleos.Mobile.Models;
using Microsoft.Toolkit.Mvvm.Messaging;
using System;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.ViewModels;

namespace Kleos.Mobile.ViewModels
{
    public class LogoutViewModel : WKViewModelBase
    {
        private readonly IIdentityService identityService;
        public LogoutViewModel(IIdentityService identityService)
        {
            this.identityService = identityService;
        }

        /// <summary>
        /// The empty catch ends the sequence at the first failing step without reporting it, and
        /// finally still clears IsBusy.
        /// </summary>
        public async Task LogoutAsync()
        {
            IsBusy = true;
            try
            {
                Messenger.Send(new LogoutCompletedMessage());
                // The 100 ms pause separates the broadcast from the session teardown.
                await Task.Delay(100);
                await identityService.LogoutAsync();
                await NavigationService.NavigateToRootAsync();
            }
            catch
            {

            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
