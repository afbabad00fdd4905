/*
 * Carries image strings, a Comment, a Mobile flag that defaults to false, a timestamp and a
 * nullable Status, so an unset status stays distinct from every enum value.
 */
using Common.Data;
using Contracts.InspectionModels.Enums;
using System;
using System.Collections.Generic;

namespace Contracts.InspectionContracts.InspectionMechanics
{
    public class UpdateInspectionBreakdownMechanicCommand: IdentityModel<string>
    {
        public List<string> Images { get; set; }

        public string Comment { get; set; }

        public bool Mobile { get; set; } = false;

        public DateTimeOffset DateTimeOffset { get; set; }

        public InspectionBreakdownStatus? Status { get; set; }
    }
}
