/*
 * Turns several participant shapes into one list item type. Each constructor copies the id, names
 * and color from its source and marks the item as a Member. The group constructor instead marks it
 * as a Group and fills the group name and converted members. Where a source exposes child nodes,
 * the constructor converts them through the matching static GeneralParticipants overload, so a
 * source tree becomes a tree of GeneralParticipant. Every overload returns a new list, or an empty
 * array for null input. GeneralObservableParticipants wraps the selector-dto conversion in an
 * ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Legal.Mobile.Models.Calendar;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    /// <summary>
    /// GeneralType tells which set of properties is filled. Group fills GroupName and GroupMembers;
    /// Member fills the Member properties and, for some sources, Nodes.
    /// </summary>
    public class GeneralParticipant : ListItemBase
    {
        public TypeGeneralPartecipant GeneralType { get; set; }

        #region Group

        public string GroupTypeName { get; set; }

        public string GroupName { get; set; }

        public IEnumerable<GeneralParticipant> GroupMembers { get; set; }

        #endregion Group

        #region Members

        public long MemberIdentityId { get; set; }

        public string MemberFullName { get; set; }

        public string MemberFirstName { get; set; }

        public string MemberMiddleName { get; set; }

        public string MemberLastName { get; set; }

        public string MemberTypeName { get; set; }

        /// <summary>
        /// Recomputed on every read from the first and last names; the middle name is not used.
        /// </summary>
        public string MemberInitials => Utilities.GetInitials(MemberFirstName, MemberLastName);

        public string MemberColorHex { get; set; }

        /// <summary>
        /// Starts as null despite the null! initializer. No constructor here assigns it, nor
        /// MemberOfficeMember or MemberFullOfficialAddress.
        /// </summary>
        public virtual string MemberIdentityCode { get; set; } = null!;

        public virtual bool? MemberOfficeMember { get; set; }

        public virtual string? MemberFullOfficialAddress { get; set; } = null!;

        /// <summary>
        /// Filled by the party, case and identity constructors. It stays null with the
        /// parameterless, other, group and selector-dto constructors.
        /// </summary>
        public IEnumerable<GeneralParticipant> Nodes { get; set; }

        #endregion Members

        /// <summary>
        /// Leaves every property at its default, so callers must fill them through setters.
        /// </summary>
        public GeneralParticipant()
        {
            
        }

        #region ParticipantParty models

        public GeneralParticipant(ParticipantParty participantParty)
        {
            GeneralType = TypeGeneralPartecipant.Member;
            // Copies Id rather than IdentityId or PartyId from the party.
            MemberIdentityId = participantParty.Id;
            MemberFullName = participantParty.FullName;
            MemberFirstName = participantParty.FirstName;
            MemberMiddleName = participantParty.MiddleName;
            MemberLastName = participantParty.LastName;
            MemberColorHex = participantParty.ColorHex;
            // A party's children are ParticipantCase objects, so this resolves to the
            // ParticipantCase overload. Reading Nodes also marks the first child as IsFirstItem.
            Nodes = GeneralParticipants(participantParty.Nodes);
        }

        /// <summary>
        /// ToList makes the converted objects once per call instead of on each enumeration. A null
        /// input yields an empty array, not null.
        /// </summary>
        public static IEnumerable<GeneralParticipant> GeneralParticipants(IEnumerable<ParticipantParty> participantsParty)
        {
            if (participantsParty != null)
            {
                return participantsParty.Select(it => new GeneralParticipant(it)).ToList();
            }
            else
            {
                return Array.Empty<GeneralParticipant>();
            }
        }
        #endregion  ParticipantParty models
        #region ParticipantCase models

        public GeneralParticipant(ParticipantCase participantCase)
        {
            GeneralType = TypeGeneralPartecipant.Member;
            MemberIdentityId = participantCase.Id;
            MemberFullName = participantCase.FullName;
            MemberFirstName = participantCase.FirstName;
            MemberMiddleName = participantCase.MiddleName;
            MemberLastName = participantCase.LastName;
            MemberColorHex = participantCase.ColorHex;
            // Recursive: each linked party converts its own linked parties, so the depth matches
            // the source tree.
            Nodes = GeneralParticipants(participantCase.Nodes);
        }

        public static IEnumerable<GeneralParticipant> GeneralParticipants(IEnumerable<ParticipantCase> participantsCase)
        {
            if (participantsCase != null)
            {
                return participantsCase.Select(it => new GeneralParticipant(it)).ToList();
            }
            else
            {
                return Array.Empty<GeneralParticipant>();
            }
        }
        #endregion  ParticipantCase models
        #region ParticipantOther models

        /// <summary>
        /// ParticipantOther has no child collection, so Nodes stays null for these items.
        /// </summary>
        public GeneralParticipant(ParticipantOther participantOther)
        {
            GeneralType = TypeGeneralPartecipant.Member;
            MemberIdentityId = participantOther.Id;
            MemberFullName = participantOther.FullName;
            MemberFirstName = participantOther.FirstName;
            MemberMiddleName = participantOther.MiddleName;
            MemberLastName = participantOther.LastName;
            MemberColorHex = participantOther.ColorHex;
        }

        public static IEnumerable<GeneralParticipant> GeneralParticipants(IEnumerable<ParticipantOther> participantsOther)
        {
            if (participantsOther != null)
            {
                return participantsOther.Select(it => new GeneralParticipant(it)).ToList();
            }
            else
            {
                return Array.Empty<GeneralParticipant>();
            }
        }

        #endregion  ParticipantOther models
        #region ParticipantGroup models

        public GeneralParticipant(ParticipantGroup participantGroup)
        {
            GeneralType = TypeGeneralPartecipant.Group;
            GroupName = participantGroup.Name;
            // Members are ParticipantCase objects and go through that overload, including their
            // nested nodes. The member fields of the group item itself stay unset.
            GroupMembers = GeneralParticipants(participantGroup.Members);
        }

        public static IEnumerable<GeneralParticipant> GeneralParticipants(IEnumerable<ParticipantGroup> participantsGroup)
        {
            if (participantsGroup != null)
            {
                return participantsGroup.Select(it => new GeneralParticipant(it)).ToList();
            }
            else
            {
                return Array.Empty<GeneralParticipant>();
            }
        }
        #endregion  ParticipantGroup models
        #region IdentityParty models

        public GeneralParticipant(IdentityParty identityParty)
        {
            GeneralType = TypeGeneralPartecipant.Member;
            // Uses IdentityId here, while the party, case and other constructors copy Id.
            MemberIdentityId = identityParty.IdentityId;
            MemberFullName = identityParty.FullName;
            MemberFirstName = identityParty.FirstName;
            MemberMiddleName = identityParty.MiddleName;
            MemberLastName = identityParty.LastName;
            MemberColorHex = identityParty.ColorHex;
            // Linked identities are IdentityParty objects, so this overload calls itself down the
            // tree.
            Nodes = GeneralParticipants(identityParty.LinkedIdentities);
        }

        public static IEnumerable<GeneralParticipant> GeneralParticipants(IEnumerable<IdentityParty> identitiesParty)
        {
            if (identitiesParty != null)
            {
                return identitiesParty.Select(it => new GeneralParticipant(it)).ToList();
            }
            else
            {
                return Array.Empty<GeneralParticipant>();
            }
        }
        #endregion IdentityParty models

        #region CalendarActivityEditorParticipant

        public GeneralParticipant(CalendarParticipantSelectorDto participantSelectorDto)
        {
            GeneralType = TypeGeneralPartecipant.Member;
            MemberIdentityId = participantSelectorDto.Id;
            MemberFullName = participantSelectorDto.FullName;
            MemberFirstName = participantSelectorDto.FirstName;
            MemberMiddleName = participantSelectorDto.MiddleName;
            MemberLastName = participantSelectorDto.LastName;
            MemberColorHex = participantSelectorDto.ColorHex;
        }

        public static IEnumerable<GeneralParticipant> GeneralParticipants(IEnumerable<CalendarParticipantSelectorDto> participantsSelectorDto)
        {
            if (participantsSelectorDto != null)
            {
                return participantsSelectorDto.Select(it => new GeneralParticipant(it)).ToList();
            }
            else
            {
                return Array.Empty<GeneralParticipant>();
            }
        }

        /// <summary>
        /// Adds each converted item to a new collection. Null input gives an empty collection,
        /// because GeneralParticipants returns an empty array in that case.
        /// </summary>
        public static ObservableCollection<GeneralParticipant> GeneralObservableParticipants(IEnumerable<CalendarParticipantSelectorDto> participantsSelectorDto)
        {
            ObservableCollection<GeneralParticipant> convertedList = new ObservableCollection<GeneralParticipant>();

            GeneralParticipants(participantsSelectorDto).ForEach(it => { convertedList.Add(it); });

            return convertedList;
        }
        #endregion
    }
}
