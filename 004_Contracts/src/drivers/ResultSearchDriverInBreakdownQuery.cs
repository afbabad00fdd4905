/*
 * Holds separate lists of InspectionBreakdown and BreakdownModel records, plus an IsInvolved flag
 * that is false unless set.
 */
using Contracts.InspectionModels.Inspectionbreakdowns;
using System.Collections.Generic;
using Contracts.Breakdown;

namespace Contracts.drivers
{
    public class ResultSearchDriverInBreakdownQuery
    {
        public List<InspectionBreakdown> InspectionBreakdowns { get; set; }
        public List<BreakdownModel> BreakdownModels { get; set; }
        public bool IsInvolved { get; set; }

    }
}
