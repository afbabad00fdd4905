/*
 * Carries a list of breakdown ids; the list is null until assigned.
 */
using System.Collections.Generic;

namespace Contracts.InspectionContracts.InspectionBreakdownNotes
{
    public class UpdateBreakdownsManuallyAppsQuery
    {
        public List<string> BreakdownIds { get; set; }
    }
}
