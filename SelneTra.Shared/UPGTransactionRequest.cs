/*
 * Transaction identification fields: system and merchant references, secure hash, local
 * transaction time as text, merchant and terminal IDs.
 */
namespace SelneTra.Shared
{
    public class UPGTransactionRequest
    {
        public int SystemReference { get; set; }
        public string MerchantReference { get; set; }
        public string SecureHash { get; set; }
        public string DateTimeLocalTrxn { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
    }
}
