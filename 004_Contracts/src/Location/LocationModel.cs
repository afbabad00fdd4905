/*
 * A coordinate pair held as decimals, which keep the exact digits given.
 */
namespace Contracts.Location
{
    public class LocationModel
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }
}
