/*
 * Command linking a supplier to a mechanic for visibility, and a query that lists those links by
 * supplier id.
 */
namespace Contracts.SupplierMechanics
{
    using Common.Data;

    public class CreateSupplierMechanicVisibilityCommand
    {
        public string SupplierId { get; set; }
        public string MechanicId { get; set; }
    }

    public class GetSupplierMechanicVisibilityQuery
    {
        public string SupplierId { get; set; }
    }
}
