/*
 * List item model for a case participant that can hold linked parties as a tree. Nodes exposes
 * LinkedParties and flags the first entry as IsFirstItem on every read, so reading it changes the
 * children. ColorHex falls back to the AccentColor style color when no non-blank value is stored.
 */
using System.Collections.Generic;
using System.Linq;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantCase")]
    public class ParticipantCase : ListItemBase
    {
        #region Properties
        public string FullName { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string TypeName { get; set; }

        public string LastName { get; set; }

        public List<ParticipantCase> LinkedParties { get; set; }

        public IEnumerable<ParticipantCase> Nodes
        {
            get
            {
                // Any() guards First(), which would throw on an empty list. A null or empty list
                // is returned unchanged.
                if (LinkedParties != null && LinkedParties.Any())
                {
                    LinkedParties.First().IsFirstItem = true;
                }

                return LinkedParties;
            }
        }

        public int IdentityId { get; set; }
        public int? ParentId { get; set; }

        public string? Avatar { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// Backing field for ColorHex. A null, empty or whitespace value makes the getter return
        /// the AccentColor style color as hex.
        /// </summary>
        private string? colorHex;

        public string ColorHex
        {
            get
            {
                if (string.IsNullOrWhiteSpace(colorHex))
                {
                    return Utilities.GetColorFromStyleKey("AccentColor").ToHex();
                }

                return colorHex;
            }
            set
            {
                colorHex = value;
            }
        }

        /// <summary>
        /// Derived from the first and last names on each read; the middle name is ignored.
        /// </summary>
        public string Initials => Utilities.GetInitials(FirstName, LastName);

        #endregion Properties
    }
}
