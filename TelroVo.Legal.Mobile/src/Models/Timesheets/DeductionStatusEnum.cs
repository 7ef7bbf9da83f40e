/*
 * Deduction state, with None at 0 as the value of anything unset.
 */
namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    public enum DeductionStatusEnum
    {
        None = 0,
        NotDeducted = 1,
        PartiallyDeducted = 2,
        Deducted = 3,
        NotDeductable = 4
    }
}
