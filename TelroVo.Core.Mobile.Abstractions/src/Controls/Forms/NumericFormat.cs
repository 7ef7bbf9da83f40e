/*
 * Numeric formats for form controls, with explicit values zero through three.
 */
namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public enum NumericFormat
    {
        Number = 0,
        Percentage = 1,
        PercentageDecimal = 2,
        Currency = 3,
    }
}
