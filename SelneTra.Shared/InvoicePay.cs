/*
 * Unpaid invoice as the server returns it, and the body posted to pay it.
 */
namespace Services.Shared.Models.Data
{
    public class InvoicePay
    {
        public string InvoiceNumber { get; set; }
        public double Amount { get; set; }
        public long CashID { get; set; }
        public string CurrencyID { get; set; }
    }
}
