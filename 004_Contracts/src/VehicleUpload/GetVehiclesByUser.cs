/*
 * Vehicle lookup that adds nothing to IdentityModel<string>.
 */
namespace Contracts.VehicleUpload
{
    using Common.Data;

    public class GetVehiclesByUser : IdentityModel<string>
    { }
}
