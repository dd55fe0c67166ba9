/*
 * Builds relative payment API routes, escaping each invoice ID so characters like & or spaces
 * cannot break the query string.
 */
using System;

namespace SelneTra.Shared
{
    public static class ApplicationConstants
    {
        public static class ServerApis
        {
            public static string GetInvoice(string invoiceid) => $"api/payments?id={Uri.EscapeDataString(invoiceid)}";
            public static string PayInvoice = $"/api/payments";
            /// <summary>
            /// Invariant formatting keeps an amount of 12.5 as 12.5 in the query, not 12,5 under a
            /// comma-decimal culture.
            /// </summary>
            public static string GetMezaConfiguration(CreateMezaConfigurationDto input) => FormattableString.Invariant($"api/payments/MezaConfiguration?amount={input.Amount}&invoiceid={Uri.EscapeDataString(input.InvoiceID)}");
            public static string GetPaid(string invoiceid) => $"api/payments/Paid?id={Uri.EscapeDataString(invoiceid)}";
            public static string CreateSession = $"/api/payments/CreateSession";
        }
    }
}
