/*
 * User roles valued in tens (Driver 10 to Owner 40); no member is 0, so default(UserType) matches
 * no member.
 */
namespace Contracts.QueryHelpers
{
    public enum UserType
    {
        Driver = 10,
        Mechanic = 20,
        Supplier = 30,
        Owner = 40,
    }
}
