/*
 * Request body for the CreateSession route, which checks only InvoiceNumber against unpaid
 * invoices.
 */
namespace Services.Shared.Models.DTOs
{
    public class GetSessionRequestDto
    {
        public string InvoiceNumber { get; set; }
        public double Amount { get; set; }
        public long CashID { get; set; }
        public string PayType { get; set; }
    }
}
