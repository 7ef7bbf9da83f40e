/*
 * Participant kind: a single member (0) or a group (1).
 */
namespace TelroVo.Legal.Mobile.Models.Participant
{
    public enum TypeGeneralPartecipant
    {
        Member = 0,
        Group = 1
    }
}
