/*
 * Request to turn a coordinate into an address; latitude and longitude travel as strings here,
 * unlike the decimals in LocationModel.
 */
namespace Contracts.Location
{
    public class CalculateAddressFromLocationQuery
    {
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public bool Web { get; set; }
        public string Type { get; set; }
        public string Reference { get; set; }
    }
}
