/*
 * Paid invoice as the receipt route returns it; RatedAmount carries the invoice amount.
 */
using System;

namespace Services.Shared.Models.Data
{
    public class PaidInvoice
    {
        public string InvoiceID { get; set; }
        public DateTime PaymentDate { get; set; }
        public double RatedAmount { get; set; }
        public string Currency { get; set; }
    }
}
