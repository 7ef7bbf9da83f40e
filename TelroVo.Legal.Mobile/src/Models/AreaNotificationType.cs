namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// The area a notification belongs to; sent to the server by name.
    /// </summary>
    public enum AreaNotificationType
    {
        All,
        FollowUps,
        Events
    }
}
