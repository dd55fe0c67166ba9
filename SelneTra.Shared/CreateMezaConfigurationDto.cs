/*
 * Validated input for a Meza configuration request; an amount below 5 fails the Range check.
 */
using System.ComponentModel.DataAnnotations;

namespace SelneTra.Shared
{
    public class CreateMezaConfigurationDto
    {
        [Required]
        [Range(5, double.MaxValue)]
        public double Amount { get; set; }
        [Required]
        public string InvoiceID { get; set; }
    }
}
