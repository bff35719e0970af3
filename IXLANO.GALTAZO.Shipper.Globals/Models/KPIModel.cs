/*
 * Bundles three lists: open orders counted per status, orders counted per month, and
 * expense-invoice net sums per month. The constructor creates each list empty, so none of them is
 * null.
 */
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class KPIModel
    {
        public List<OpenOrderCountPerStatus> OpenOrderCountPerStatusList { get; set; }
        public List<OrderCountPerMonth> OrderCountPerMonthList { get; set; }
        public List<ExpenseInvoiceNetSumPerMonth> ExpenseInvoiceCountPerMonthList { get; set; }

        public KPIModel()
        {
            OpenOrderCountPerStatusList = new List<OpenOrderCountPerStatus>();
            OrderCountPerMonthList = new List<OrderCountPerMonth>();
            ExpenseInvoiceCountPerMonthList = new List<ExpenseInvoiceNetSumPerMonth>();
        }
    }
}
