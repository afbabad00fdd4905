/*
 * Paged text search for vehicles that adds a single Id string.
 */
namespace Contracts.VehicleUpload
{
    using Common.Queries;

    public class GetVehiclesByCompany : PagedWithTextQuery
    {
        public string Id { get; set; }
    }
}
