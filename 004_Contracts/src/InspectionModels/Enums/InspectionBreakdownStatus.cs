/*
 * Inspection breakdown states, all valued explicitly. Pending 0 and RejectedByManager 1 come
 * first, so the names shared with BreakdownStatus from Created to Reassigment sit two higher here
 * (Created is 2 here against 0 there). From DelayedRepair 18 upward the values match.
 */
using System.ComponentModel.DataAnnotations;

namespace Contracts.InspectionModels.Enums
{
    public enum InspectionBreakdownStatus
    {
        Pending = 0,
        /// <summary>
        /// Stored as RejectedByManager but shown with the label Rejected.
        /// </summary>
        [Display(Name = "Rejected")]
        RejectedByManager = 1,
        Created = 2,
        [Display(Name = "En-Route")]
        EnRoute = 3,
        [Display(Name = "On Site")]
        OnSite = 4,
        [Display(Name = "Assessing Fault")]
        AssessingFault = 5,
        [Display(Name = "Busy Repairing")]
        BusyRepairing = 6,
        [Display(Name = "Arranging Tow Vehicle")]
        ArrangingTowVehicle = 7,
        Resolved = 8,
        Cancelled = 9,
        Accepted = 10,
        [Display(Name = "Pending Resolution")]
        PendingResolved = 11,
        Reassigment = 12,
        /// <summary>
        /// As in BreakdownStatus, values 20, 19 and 18 are declared in falling order.
        /// </summary>
        [Display(Name = "Workshop Repar")]
        WorkshopRepair = 20,
        QA = 19,
        [Display(Name = "Delayed Repair")]
        DelayedRepair = 18,
        [Display(Name = "In Quotation")]
        InQuotation = 30,
        [Display(Name = "Waiting for Parts")]
        WaitingForParts = 40,
        [Display(Name = "Collecting Parts")]
        CollectingParts = 50,
        InWorkshop = 60
    }
}
