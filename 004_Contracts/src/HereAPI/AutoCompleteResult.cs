/*
 * Pairs an address string with a LocationAutoComplete that holds its longitude and latitude, both
 * as strings.
 */
namespace Contracts.HereAPI
{
    public class AutoCompleteResult
    {
        public string Address { get; set; }
        public LocationAutoComplete LocationAutoComplete { get; set; }
    }
    public class LocationAutoComplete
    {
        public string Longitude { get; set; }
        public string Latitude { get; set; }
    }
}
