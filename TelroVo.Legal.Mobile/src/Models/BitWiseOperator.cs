namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// How a filter condition joins the conditions before it.
    /// </summary>
    public enum BitWiseOperator
    {
        OR
    }
}
