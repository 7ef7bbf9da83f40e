/*
 * Detailed case model holding the creator, parties, office members and court case, with read-only
 * helpers that flatten the creator's fields and group office members by party type name.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Models;


namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("CaseDetails")]
    public class CaseDetails : WKModelBase
    {
        public string Reference { get; set; }

        public string Name { get; set; }

        public bool IsCourtCase { get; set; }

        public string Description { get; set; }

        public Guid GroupId { get; set; }

        /// <summary>
        /// Type is read from the JSON field "typeName".
        /// </summary>
        [JsonPropertyName("typeName")]
        public string Type { get; set; }

        public DateTime CreationDate { get; set; }

        public User[] Parties { get; set; }

        public User CreationUser { get; set; }

        public PartyDto[] OfficeMembers { get; set; }

        /// <summary>
        /// Recomputed on every read. It is null when OfficeMembers is null, and the groups follow
        /// the order in which each PartyTypeName first appears.
        /// </summary>
        public PartyTypeGroup[] OfficeMemberGroups => OfficeMembers?
            .GroupBy(key => key.PartyTypeName)
            .Select(g => new PartyTypeGroup
            {
                PartyTypeGroupName = g.Key,
                Parties = g.ToArray()
            }).ToArray();

        public string CreationUserFirstName => this.CreationUser?.FirstName;

        public string CreationUserMiddleName => this.CreationUser?.MiddleName;

        public string CreationUserLastName => this.CreationUser?.LastName;

        /// <summary>
        /// A missing creator falls back to the Neutral identity and a transparent color instead of
        /// null.
        /// </summary>
        public IdentityType CreationUserIdentityType => this.CreationUser?.IdentityType ?? IdentityType.Neutral;

        public string CreationUserColorHex => this.CreationUser?.ColorHex ?? Xamarin.Forms.Color.Transparent.ToHex();

        public string CreationUserImageUrl { get; set; }

        public long Id { get; set; }

        public CourtCase CourtCase { get; set; }

        /// <summary>
        /// Initials come from the first and last names only; the middle name is not used.
        /// </summary>
        public string CreationUserInitials => Utilities.GetInitials(CreationUserFirstName, CreationUserLastName);
    }
}
