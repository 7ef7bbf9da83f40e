/*
 * Expense totals for a case: billed, not billed, not billable and overall total, each a
 * non-nullable decimal that defaults to zero.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("CaseExpenses")]
    public class CaseExpenses : WKModelBase
    {
        public decimal ExpensesBilled { get; set; }

        public decimal ExpensesNotBilled { get; set; }

        public decimal ExpensesNotbillable { get; set; }

        public decimal ExpensesTotal { get; set; }
    }
}
