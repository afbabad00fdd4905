/*
 * Upload request holding a list of VehicleData. Unlike UpdateVehiclesCommand, it inherits
 * IdentityModel<string>.
 */
namespace Contracts.VehicleUpload
{
    using System.Collections.Generic;

    using Common.Data;

    public class VehicleUploadDataCommand : IdentityModel<string>
    {
        public List<VehicleData> VehicleDatas { get; set; }
    }
}
