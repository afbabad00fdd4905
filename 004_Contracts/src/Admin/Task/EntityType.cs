/*
 * Record kinds that checklists target, with implicit values Breakdown 0, Panic 1 and PleaseCall 2.
 */
namespace Contracts.Admin.Task
{
    public enum EntityType
    {
        Breakdown,
        Panic,
        PleaseCall
    }
}
