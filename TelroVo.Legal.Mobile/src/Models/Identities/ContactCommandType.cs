/*
 * Contact actions such as calling, texting, email or navigation, numbered 0 to 5.
 */
namespace  TelroVo.Legal.Mobile.Models.Identities
{
    public enum ContactCommandType
    {
        CallTelephoneNumer,
        WriteTextMessage,
        SendEmail,
        SkypeCall,
        OpenURL,
        NavigateToGpsLocation
    }
}
