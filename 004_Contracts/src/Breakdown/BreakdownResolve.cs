/*
 * Records one resolution of a breakdown: the user, the status reached, whether it was rejected,
 * and when. BreakdownResolve links to BreakdownModel and uses BreakdownStatus.
 * InspectionBreakdownResolve has the same shape but links to InspectionBreakdown.
 */
using Common.Data;
using Contracts.InspectionModels.Enums;
using Contracts.InspectionModels.Inspectionbreakdowns;
using Contracts.Users;
using System;

namespace Contracts.Breakdown
{
    public class BreakdownResolve : IdentityModel<string>
    {
        public BreakdownModel Breakdown { get; set; }
        public UserModel UserModel { get; set; }
        public BreakdownStatus BreakdownStatus { get; set; }
        public bool Rejected { get; set; }
        public DateTimeOffset ResolutionDateTime { get; set; }
    }


    public class InspectionBreakdownResolve : IdentityModel<string>
    {
        public InspectionBreakdown Breakdown { get; set; }
        public UserModel UserModel { get; set; }
        /// <summary>
        /// Named BreakdownStatus but typed InspectionBreakdownStatus, written fully qualified.
        /// </summary>
        public Contracts.InspectionModels.Enums.InspectionBreakdownStatus BreakdownStatus { get; set; }
        public bool Rejected { get; set; }
        public DateTimeOffset ResolutionDateTime { get; set; }
    }
}
