/*
 * Transaction status reply: success flag and message, paid state and channel, system, network and
 * merchant references, payer, scheme, date, amount and transaction IDs.
 */
namespace SelneTra.Shared
{
    public class UPGTransactionResponse
    {
        public string Message { get; set; }
        public bool Success { get; set; }
        public bool IsPaid { get; set; }
        public string PaidThrough { get; set; }
        /// <summary>
        /// This holds SystemReference as a string, while UPGTransactionRequest holds it as an int.
        /// </summary>
        public string SystemReference { get; set; }
        public string NetworkReference { get; set; }
        public string MerchantReference { get; set; }
        public string Payer { get; set; }
        public string PayerName { get; set; }
        public string Scheme { get; set; }
        public string TxnDate { get; set; }
        /// <summary>
        /// The amount is an int here, unlike the double Amount in MezaConfiguration.
        /// </summary>
        public int AmountTrxn { get; set; }
        public string SystemTxnId { get; set; }
        public string ExternalTxnId { get; set; }
    }
}
