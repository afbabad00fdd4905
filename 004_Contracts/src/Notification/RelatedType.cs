/*
 * What a notification concerns: Panic 0, Call 1 or Breakdown 2.
 */
namespace Contracts.Notification
{
    public enum RelatedType
    {
        Panic,
        Call,
        Breakdown
    }
}
