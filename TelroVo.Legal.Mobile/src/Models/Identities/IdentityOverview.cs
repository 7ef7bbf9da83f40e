/*
 * Sums up an identity for display with its id, name parts, full name, color, addresses and
 * contacts.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Identities
{
    [WKModel("IdentityOverview")]
    public class IdentityOverview : WKModelBase
    {        
        public int Id { get; set; }

        public string FirstName { get; set; }
        public string MiddleName { get; set; }

        public string LastName { get; set; }      
        
        public string FullName { get; set; }
        
        /// <summary>
        /// Computed on each read from FirstName and LastName only, so MiddleName and FullName play
        /// no part and the value follows later name edits. It has no setter, so no payload can set
        /// it.
        /// </summary>
        public string Initials
        {
            get => Utilities.GetInitials(FirstName, LastName);
        }

        public string ColorHex { get; set; }

        public IList<IdentityAddress> Addresses { get; set; }

        public IList<IdentityContact> Contacts { get; set; }
    }
}
