/*
 * Warranty cover: in warranty (0) or out of warranty (10).
 */
using System.ComponentModel.DataAnnotations;

namespace Contracts.BreakdownRequest
{
    public enum WarrantyStatus
    {
        Warranty = 0,

        [Display(Name="Out Of Warranty")]
        OutOfWarranty = 10
    }
}
