/*
 * Mechanic image kinds, implicitly numbered Photo 0, Id 1 and License 2.
 */
namespace Contracts.Mechanics
{
    public enum ImageType
    {
        Photo,
        Id,
        License
    }
}
