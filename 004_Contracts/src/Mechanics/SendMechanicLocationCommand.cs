/*
 * A mechanic position reported as two doubles.
 */
namespace Contracts.Mechanics
{
    public class SendMechanicLocationCommand
    {
        public double Longitude { get; set; }
        public double Latitude { get; set; }
    }
}
