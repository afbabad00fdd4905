/*
 * Stored link between one supplier id and one mechanic id.
 */
namespace Contracts.SupplierMechanics
{
    using Common.Data;

    public class SupplierMechanicVisibility : IdentityModel<string>
    {
        public string SupplierId { get; set; }
        public string MechanicId { get; set; }
    }
}
