namespace TelroVo.Legal.Mobile.Services
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using TelroVo.Core.Mobile.Abstractions.Extensions;
    using TelroVo.Core.Mobile.Abstractions.Models.Common;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Core.Mobile.Abstractions.Services.Remote;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.Identities;
    using TelroVo.Legal.Mobile.Services.Api;
    using TinyHelpers.Threading;

    /// <summary>
    /// Holds the contact list and the contact that is open. Without a search the whole list is
    /// loaded and grouped by initial, with a header row per letter; a search is paged.
    /// </summary>
    public class IdentityService : WKServiceBase
    {
        private readonly AsyncLock loadIdentitiesLock = new AsyncLock();
        private int identitiesCurrentPage;

        public int TotalIdentities { get; set; }

        public ObservableCollection<Identity> Identities { get; } = new ObservableCollection<Identity>();

        public ObservableCollection<ItemGroupBase<Identity>> GroupIdentities { get; } = new ObservableCollection<ItemGroupBase<Identity>>();

        public ObservableCollection<ItemAcceleratorBase> IdentitiesAccelerator { get; } = new ObservableCollection<ItemAcceleratorBase>();

        public IdentityOverview Identity { get; private set; }

        /// <summary>
        /// Returns whether the list is grouped and whether a search has more pages to load.
        /// </summary>
        public async Task<(bool isGrouped, bool hasMoreIdentities)> SearchIdentitiesAsync(string fullTextFilter, bool isSearch, bool clear = false)
        {
            using (await loadIdentitiesLock.LockAsync())
            {
                if (clear)
                {
                    identitiesCurrentPage = 0;
                    Identities.Clear();
                }

                var sortConditions = new List<SortCondition> { new SortCondition(nameof(User.FullName), SortOrder.Ascending) };
                if (isSearch)
                {
                    var result = (await ApiClient.GetInstance().SearchIdentitiesAsync(new SearchParameters(identitiesCurrentPage++, ItemsForPagination, fullTextFilter, sortConditions))).GetPaginatedResult(clear);
                    Identities.UpdateWith(result);
                    TotalIdentities = result.TotalCount;
                    return (false, Identities.Count < TotalIdentities);
                }

                var identities = new List<Identity>();
                PaginatedResult<Identity> page;
                do
                {
                    page = (await ApiClient.GetInstance().SearchIdentitiesAsync(new SearchParameters(identitiesCurrentPage++, ItemsForPagination, null, sortConditions))).GetPaginatedResult();
                    identities.AddRange(page.Items);
                }
                while (page.Items.Any() && identities.Count < page.TotalCount);

                var groups = identities
                    .GroupBy(identity => GetGroupName(identity.FullName))
                    .Select(group => new ItemGroupBase<Identity>(group.Key, group))
                    .ToList();
                GroupIdentities.CreateAcceleratorList(groups, IdentitiesAccelerator, clear: true);

                Identities.Clear();
                foreach (var group in groups)
                {
                    Identities.Add(new Identity(true, group.GroupName));
                    foreach (var identity in group)
                    {
                        Identities.Add(identity);
                    }
                }
                TotalIdentities = identities.Count;
                return (true, false);
            }
        }

        public async Task LoadIdentityAsync(long identityId)
        {
            Identity = (await ApiClient.GetInstance().GetIdentityAsync(identityId)).Result;
        }

        public void ClearIdentity()
        {
            Identity = null;
        }

        /// <summary>
        /// Each address becomes a row that opens the map.
        /// </summary>
        public IEnumerable<ContactViewData> GetViewDataFromAdresses(IEnumerable<IdentityAddress> addresses)
        {
            return (addresses ?? Enumerable.Empty<IdentityAddress>())
                .Where(address => !string.IsNullOrWhiteSpace(address.AddressSummary))
                .Select(address => CreateViewData(address.AddressSummary, ContactType.Address, ContactCommandType.NavigateToGpsLocation));
        }

        /// <summary>
        /// Each contact becomes a row with the actions its kind allows: a mobile phone can be
        /// called and texted, a telephone called, an e-mail written, a web site opened.
        /// </summary>
        public IEnumerable<ContactViewData> GetViewDataFromContacts(IEnumerable<IdentityContact> contacts)
        {
            return (contacts ?? Enumerable.Empty<IdentityContact>())
                .Where(contact => !string.IsNullOrWhiteSpace(contact.Value))
                .Select(contact => contact.ContactTypeKind switch
                {
                    ContactType.MobilePhone => CreateViewData(contact.Value, contact.ContactTypeKind, ContactCommandType.CallTelephoneNumer, ContactCommandType.WriteTextMessage),
                    ContactType.Telephone => CreateViewData(contact.Value, contact.ContactTypeKind, ContactCommandType.CallTelephoneNumer),
                    ContactType.Email => CreateViewData(contact.Value, contact.ContactTypeKind, ContactCommandType.SendEmail),
                    ContactType.Website => CreateViewData(contact.Value, contact.ContactTypeKind, ContactCommandType.OpenURL),
                    ContactType.Skype => CreateViewData(contact.Value, contact.ContactTypeKind, ContactCommandType.SkypeCall),
                    _ => CreateViewData(contact.Value, contact.ContactTypeKind),
                });
        }

        /// <summary>
        /// Orders the rows by the position of their kind in the given order; kinds not named there
        /// come last.
        /// </summary>
        public IEnumerable<ContactViewData> GetSortedViewData(IEnumerable<ContactViewData> viewData, ContactType[] order)
        {
            return viewData.OrderBy(data => System.Array.IndexOf(order, data.Type) is int index && index >= 0 ? index : order.Length);
        }

        private static ContactViewData CreateViewData(string value, ContactType type, params ContactCommandType[] commands)
        {
            return new ContactViewData
            {
                Value = value,
                Type = type,
                CommandData = new ObservableCollection<ContactCommandData>(commands.Select(command => new ContactCommandData(command, value)))
            };
        }

        /// <summary>
        /// The initial letter of the name, or "#" when it does not start with a letter.
        /// </summary>
        private static string GetGroupName(string name)
        {
            var initial = name?.Trim().FirstOrDefault() ?? ' ';
            return char.IsLetter(initial) ? char.ToUpperInvariant(initial).ToString() : "#";
        }
    }
}
