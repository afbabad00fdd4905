/*
 * Upload lookup with no members beyond those of IdentityModel<string>.
 */
namespace Contracts.VehicleUpload
{
    using Common.Data;

    public class GetUploadQuery : IdentityModel<string>
    {
    }
}
