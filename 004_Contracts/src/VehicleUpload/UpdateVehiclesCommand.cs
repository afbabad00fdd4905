/*
 * Carries a list of VehicleData records and has no identity of its own.
 */
namespace Contracts.VehicleUpload
{
    using System.Collections.Generic;
    using Common.Data;

    public class UpdateVehiclesCommand
    {
        public List<VehicleData> VehicleDatas { get; set; }
    }
}
