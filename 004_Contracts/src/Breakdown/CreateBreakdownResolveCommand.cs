/*
 * Names a breakdown by BreakdownId, with System, Reject and Cancelled flags and the acting user.
 * BreakdownStatus is nullable, so it can be absent.
 */
namespace Contracts.Breakdown
{
    public class CreateBreakdownResolveCommand
    {
        public bool System { get; set; }
        public string BreakdownId { get; set; }

        public bool Reject { get; set; }

        public bool Cancelled { get; set; }

        public Contracts.Users.UserModel User { get; set; }
        public BreakdownStatus? BreakdownStatus { get; set; }
    }
}
