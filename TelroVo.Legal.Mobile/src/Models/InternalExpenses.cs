/*
 * Internal expense totals split into billed, not billed, not billable and total, plus a decimal
 * Id, all defaulting to zero.
 */
using System.Text.Json.Serialization;

namespace TelroVo.Legal.Mobile.Models
{
    public class InternalExpenses
    {
        public decimal InternalExpensesBilled { get; set; }

        public decimal InternalExpensesNotBilled { get; set; }

        public decimal InternalExpensesNotBillable { get; set; }

        public decimal InternalExpensesTotal { get; set; }

        public decimal Id { get; set; }
    }
}
