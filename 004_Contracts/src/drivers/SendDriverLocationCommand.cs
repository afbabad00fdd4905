/*
 * Carries one position as two doubles, with no time or driver id.
 */
namespace Contracts.drivers
{
    public class SendDriverLocationCommand
    {
        public double Longitude { get; set; }
        public double Latitude { get; set; }
    }
}
