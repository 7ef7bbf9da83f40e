namespace TelroVo.Legal.Mobile.Controls
{
    /// <summary>
    /// Keys of the empty-view templates in a list's resources.
    /// </summary>
    public enum EmptyViewStyles
    {
        EmptyView
    }
}
