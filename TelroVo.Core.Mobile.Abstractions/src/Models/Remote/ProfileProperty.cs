/*
 * A name/value pair of profile settings, looked up by name in UserInformation.
 */
namespace TelroVo.Core.Mobile.Abstractions.Models.Remote
{
    public class ProfileProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
