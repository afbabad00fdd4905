/*
 * Driver visibility scopes, implicitly Me 0, SubComanies 1 and Siblings 2, matching
 * MechanicVisiblity.
 */
namespace Contracts.drivers
{
    public enum DriverVisiblity
    {
        Me,
        SubComanies,
        Siblings
    }
}
