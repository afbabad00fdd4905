/*
 * Task priority levels whose numbers rise with urgency, from Low 0 to High 2.
 */
namespace Contracts.Admin.Task
{
    public enum Priority
    {
        High = 2,
        Medium = 1,
        Low = 0,
    }
}
