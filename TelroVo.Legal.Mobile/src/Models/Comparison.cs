namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// How a filter condition compares its property: with Value, or between the two Values.
    /// </summary>
    public enum Comparison
    {
        Equal,
        Between
    }
}
