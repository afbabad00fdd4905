/*
 * Lifecycle states of a breakdown, with Display attributes that give readable labels for the
 * multi-word states.
 */
using System.ComponentModel.DataAnnotations;

namespace Contracts.Breakdown
{
    public enum BreakdownStatus
    {
        Created = 0,

        [Display(Name = "En-Route")]
        EnRoute = 1,

        /// <summary>
        /// Implicit values continue on from EnRoute, running from OnSite 2 through Reassigment 10.
        /// </summary>
        [Display(Name = "On Site")]
        OnSite,

        [Display(Name = "Assessing Fault")]
        AssessingFault,

        [Display(Name = "Busy Repairing")]
        BusyRepairing,

        [Display(Name = "Arranging Tow Vehicle")]
        ArrangingTowVehicle,

        Resolved,

        Cancelled,

        Accepted,
        [Display(Name = "Pending Resolution")]
        PendingResolved,

        Reassigment,
        /// <summary>
        /// Explicit values resume at 20 and are declared out of numeric order (20, 19, 18), so
        /// declaration order differs from order by value.
        /// </summary>
        [Display(Name = "Workshop Repair")]
        WorkshopRepair = 20,
        QA = 19,
        [Display(Name ="Delayed Repair")]
        DelayedRepair = 18,
        [Display(Name ="In Quotation")]
        InQuotation=30,
        [Display(Name ="Waiting for Parts")]
        WaitingForParts=40,
        [Display(Name = "Collecting Parts")]
        CollectingParts = 50,
        InWorkshop = 60
    }
}
