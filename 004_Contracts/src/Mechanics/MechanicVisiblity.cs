/*
 * Mechanic visibility scopes, implicitly numbered Me 0, SubComanies 1 and Siblings 2.
 */
namespace Contracts.Mechanics
{
    public enum MechanicVisiblity
    {
        Me,
        SubComanies,
        Siblings
    }
}
