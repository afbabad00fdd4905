/*
 * Two commands with the same two visibility flags, one for a mechanic and one for a driver, kept
 * as distinct types.
 */
using Common.Data;

namespace Contracts.Mechanics
{
    public class ChangeVisibilityCommand : IdentityModel<string>
    {
        public bool CompanyVisibility { get; set; }
        public bool SiblingsVisibility { get; set; }

    }
    public class ChangeDriverVisibilityCommand : IdentityModel<string>
    {
        public bool CompanyVisibility { get; set; }
        public bool SiblingsVisibility { get; set; }

    }
}
