/*
 * Shows one identity loaded through IdentityService and merges its addresses and contacts into a
 * single ordered list of contact entries for the page. Entering the page loads by the id in
 * ShowIdentityParameter; the loaded identity stays in the service, which this view model exposes
 * and clears again on back navigation. ActionInfoAsync maps a contact command to a device action:
 * mail, dialer, browser, map or SMS composer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Legal.Mobile.Models.Identities;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class IdentityViewModel : WKViewModelLegalBase
    {
        protected readonly IdentityService identityService;
        /// <summary>
        /// Replaced as a whole on each load, never filled in place.
        /// </summary>
        protected ObservableCollection<ContactViewData> contactsDataCollection = new();
        /// <summary>
        /// Display order passed to GetSortedViewData: mobile phone first, messenger last.
        /// </summary>
        readonly ContactType[] viewDataOrder = { ContactType.MobilePhone, ContactType.Telephone, ContactType.Email,
                ContactType.Address, ContactType.Website, ContactType.Fax, ContactType.Skype, ContactType.Messenger };

        public IdentityViewModel(IdentityService identityService)
        {
            this.identityService = identityService;
            this.ActionInfoCommand = new AsyncRelayCommand<ContactCommandData>(this.ActionInfoAsync);
        }

        public AsyncRelayCommand<ContactCommandData> ActionInfoCommand { get; }
        public AsyncRelayCommand<ContactViewData> ActionInfoSmsCommand { get; }

        public IdentityOverview Identity => this.identityService.Identity;

        public ObservableCollection<ContactViewData> ContactsDataCollection
        {
            get => this.contactsDataCollection;
            set => SetProperty(ref this.contactsDataCollection, value);
        }

        public override async void OnEntered(object parameter)
        {
            try
            {
                // A parameter of another type makes the cast yield null, so reading IdentitieId
                // throws and the error is shown; base.OnEntered runs in either case because it
                // sits outside the try.
                ShowIdentityParameter navigationParameters = parameter as ShowIdentityParameter;
                await LoadIdentityAsync(navigationParameters.IdentitieId);
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }

            base.OnEntered(parameter);
        }

        public virtual async Task LoadIdentityAsync(long identityId)
        {
            // The service load must finish first, because Identity only forwards to the service
            // and would otherwise still hold the previous identity.
            await base.ExecuteAsync(async () =>
            {
                await this.identityService.LoadIdentityAsync(identityId);
                IEnumerable<ContactViewData> dataFromAdresses = this.identityService.GetViewDataFromAdresses(this.Identity.Addresses);
                IEnumerable<ContactViewData> dataFromContacts = this.identityService.GetViewDataFromContacts(this.Identity.Contacts);
                // Union also drops entries that compare equal under ContactViewData's equality, so
                // an entry found in both sources appears once.
                IEnumerable<ContactViewData> unionCollection = dataFromAdresses.Union(dataFromContacts);

                IEnumerable<ContactViewData> sortedUnionCollection = this.identityService.GetSortedViewData(unionCollection, viewDataOrder);

                // Assigning a new collection makes the setter raise its change notice, which
                // refreshes the bound list.
                this.ContactsDataCollection = new ObservableCollection<ContactViewData>(sortedUnionCollection);

                // Identity is a forwarding property with no setter, so bindings only learn of the
                // new identity through this notice.
                this.OnPropertyChanged(nameof(Identity));
            });
        }

        async Task ActionInfoAsync(ContactCommandData actionItem)
        {
            // Command types not listed here do nothing.
            switch (actionItem.CommandType)
            {
                case ContactCommandType.SendEmail:
                    await Launcher.OpenAsync(new Uri($"mailto:{actionItem.Value}"));
                    break;
                case ContactCommandType.CallTelephoneNumer:
                    PhoneDialer.Open(actionItem.Value);
                    break;
                case ContactCommandType.OpenURL:
                    // UriBuilder adds the http scheme when the value has none, so bare host names
                    // still open.
                    await Utilities.OpenLinkToExternalBroswerAsync(new UriBuilder(actionItem.Value).Uri.AbsoluteUri);
                    break;
                case ContactCommandType.NavigateToGpsLocation:
                    // Android uses the system map with the value as the searched address and place name; iOS opens an
                    // Apple Maps query; on other platforms nothing happens.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        await Map.OpenAsync(new Placemark { Thoroughfare = actionItem.Value }, new MapLaunchOptions
                        {
                            Name = actionItem.Value
                        });
                    }
                    else if (Device.RuntimePlatform == Device.iOS)
                    {
                        await Launcher.OpenAsync($"http://maps.apple.com/?q={actionItem.Value}");
                    }
                    break;
                case ContactCommandType.WriteTextMessage:
                    // Opens the composer with an empty body and the value as recipient.
                    await Sms.ComposeAsync(new SmsMessage(string.Empty, actionItem.Value));
                    break;
            }
        }

        public override Task OnBackButtonPressedAsync()
        {
            // Clears the identity held by the service before leaving, so it no longer holds this
            // identity when the page is left.
            this.identityService.ClearIdentity();
            return base.OnBackButtonPressedAsync();
        }
    }
}
