/*
 * Side menu commands: log out, enable biometrics or change settings.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum WKSideMenuAction
    {
        Logout = 0,
        EnableBiometrics = 1,
        ChangeSettings = 2
    }
}
