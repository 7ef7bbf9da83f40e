namespace TelroVo.Legal.Mobile.ES
{
    /// <summary>
    /// Marks this country's assembly, which the loader scans for its pages, view models, models
    /// and services.
    /// </summary>
    public static class Bootstrapper
    {
    }
}
