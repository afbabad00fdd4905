/*
 * Empty subclass of IdentityModel<string>, so its inherited members make up the whole request.
 */
using Common.Data;

namespace Contracts.VehicleUpload
{
    public class DeleteVehicleCommand : IdentityModel<string>
    {
    }
}
