namespace Services.Shared.Models.Providers
{
    /// <summary>
    /// The gateways' settings, read from the PaymentServiceSetting section.
    /// </summary>
    public class PaymentServiceSetting
    {
        public string ApiBaseUrl { get; set; }
        public string ApiOperation { get; set; }
        public string ApiPassword { get; set; }
        public string ApiUsername { get; set; }
        public string CreateSessionRequestEP { get; set; }
        public string InteractioOperation { get; set; }
        public string MerchantID { get; set; }
        public string MezaMerchantID { get; set; }
        /// <summary>
        /// Read as a hex string and used as the HMAC-SHA256 key that signs the Meza configuration.
        /// </summary>
        public string MezaMerchantKey { get; set; }
        public string MezaTerminalID { get; set; }
        public double PaymentFees { get; set; }
    }
}
