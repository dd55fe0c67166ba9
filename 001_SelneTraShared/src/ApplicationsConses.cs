namespace SelneTra.Shared
{
    public static class ApplicationsConses
    {
        public static class ServerApis
        {
            /// <summary>
            /// Values are interpolated without URL encoding, so an id containing &amp; or spaces
            /// changes the query.
            /// </summary>
            public static string GetInvoice(string invoiceid) => $"api/payments?id={invoiceid}";
            /// <summary>
            /// A leading slash resolves against the host root, while routes without one resolve
            /// against the base address path.
            /// </summary>
            public static string PayInvoice = $"/api/payments";
            /// <summary>
            /// Amount is formatted with the current culture.
            /// </summary>
            public static string GetMezaConfiguration(CreateMezaConfigurationDto input) => $"api/payments/MezaConfiguration?amount={input.Amount}&invoiceid={input.InvoiceID}";
            public static string GetPaid(string invoiceid) => $"api/payments/Paid?id={invoiceid}";
            public static string CreateSession = $"/api/payments/CreateSession";
        }
    }
}
