/*
 * Time formats for form controls: Auto (0), 12-hour (1) or 24-hour (2).
 */
namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public enum TimeFormat
    {
        Auto = 0,
        Hour12 = 1,
        Hour24 = 2
    }
}
