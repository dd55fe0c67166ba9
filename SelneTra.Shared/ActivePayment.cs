/*
 * Payment record keyed by invoice ID, holding its secure hash and creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneTra.Shared
{
    public class ActivePayment
    {
        [Required] public string SecureHash { get; set; }
        [Required, Key] public string InvoiceID { get; set; }
        [Required]public DateTime CreationDate { get; set; }
    }
}
