/*
 * Carries Meza payment parameters: merchant and terminal IDs, invoice, the amount both as a double
 * and in whole piasters, secure hash, and a transaction and expiry time exposed as fourteen-digit
 * strings.
 */
using System;

namespace SelneTra.Shared
{
    public class MezaConfiguration
    {
        public MezaConfiguration() { }

        public MezaConfiguration(string merchantid, string mezaTerminalID,
            string invoiceId, double amount,string secureHash)
        {
            Merchantid = merchantid;
            MezaTerminalID = mezaTerminalID;
            InvoiceID = invoiceId;
            // Multiplies by 100 and rounds before the cast, so 19.999 gives 2000 instead of
            // truncating to 1999.
            AmountInPiasters = (int)Math.Round(amount * 100);
            Amount = amount;
            // Both times are local, and each reads the clock separately.
            TrxDateTime = DateTime.Now;
            ExpirationDateTime = DateTime.Now.AddMinutes(20);
            SecureHash = secureHash;
        }
        public string Merchantid { get; set; }
        public string InvoiceID { get; set; }
        public string MezaTerminalID { get; set; }
        public double Amount { get; set; }
        public int AmountInPiasters { get; set; }
        public DateTime TrxDateTime { get; set; }
        public DateTime ExpirationDateTime { get; set; }
        public string SecureHash { get; set; }

        /// <summary>
        /// Four-digit year, then month, day and 24-hour time with no separators, so 14:05:09 ends
        /// in 140509.
        /// </summary>
        public string TrxDateTimeFormated => TrxDateTime.ToString("yyyyMMddHHmmss");
        public string ExpirationDateTimeFormated => ExpirationDateTime.ToString("yyyyMMddHHmmss");
    }
}
