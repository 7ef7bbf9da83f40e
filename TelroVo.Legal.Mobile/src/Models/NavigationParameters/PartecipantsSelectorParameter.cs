/*
 * Passes a participant collection, selector id, optional case id and edit flag to a participants
 * selector.
 */
using System.Collections.ObjectModel;
using TelroVo.Legal.Mobile.Models.Participant;

namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class PartecipantsSelectorParameter
    {
        public bool IsEditable { get; }
        public string IdSelector { get; }
        public long? CaseId { get; }
        public ObservableCollection<GeneralParticipant> GeneralParticipants { get; }


        /// <summary>
        /// The collection reference is stored as-is, so both sides share one collection; isEditable
        /// defaults to true.
        /// </summary>
        public PartecipantsSelectorParameter(
            ObservableCollection<GeneralParticipant> generalParticipants, string idSelector, long? caseId, bool isEditable = true)
        {
            IsEditable = isEditable;
            IdSelector = idSelector;
            CaseId = caseId;
            GeneralParticipants = generalParticipants;
        }
    }
}
