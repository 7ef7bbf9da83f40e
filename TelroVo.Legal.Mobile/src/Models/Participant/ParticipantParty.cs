/*
 * Participant party model with names, a type and several ids. Its child parties are
 * ParticipantCase objects held in Children. Unlike most sibling models, it does not derive from
 * ListItemBase.
 */
using System.Collections.Generic;
using System.Linq;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Helpers;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantParty")]
    public class ParticipantParty
    {
        #region Properties
        public int IdentityId { get; set; }

        public int TypeId { get; set; }

        public string? TypeName { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// Read-only view of Children that marks the first child as IsFirstItem on every read.
        /// Any() keeps First() from throwing on an empty list, and null is returned as is.
        /// </summary>
        public IEnumerable<ParticipantCase> Nodes
        {
            get
            {
                if (Children != null && Children.Any())
                {
                    Children.First().IsFirstItem = true;
                }

                return Children;
            }
        }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public List<ParticipantCase> Children { get; set; }

        public int PartyId { get; set; }
        

        public int Id { get; set; }

        private string? colorHex;

        /// <summary>
        /// Returns the AccentColor style color as hex when the stored value is null or whitespace.
        /// The stored value itself is not changed.
        /// </summary>
        public string ColorHex
        {
            get 
            {
                if(string.IsNullOrWhiteSpace(colorHex))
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

        #endregion
    }
}
