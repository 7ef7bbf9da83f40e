namespace TelroVo.Legal.Mobile
{
    /// <summary>
    /// Initialize currently does nothing, so calling it has no effect.
    /// </summary>
    public static class Bootstrapper
    {
        public static void Initialize()
        {
        }
    }
}
