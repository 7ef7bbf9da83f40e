/*
 * Contact kinds; Address is -1, outside the 0 to 7 run of the other kinds.
 */
namespace TelroVo.Legal.Mobile.Models.Identities
{
    public enum ContactType
    {
        Address  = -1,
        Generic  = 0,
        Email  = 1,
        Telephone  = 2,
        MobilePhone  = 3,
        Fax  = 4,
        Skype  = 5,
        Messenger  = 6,
        Website  = 7
    }
}
