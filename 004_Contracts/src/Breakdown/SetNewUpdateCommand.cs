/*
 * Adds an EndFollow flag and an int Type to IdentityModel<string>. Type defaults to zero.
 */
using Common.Data;
using System;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class SetNewUpdateCommand: IdentityModel<string>
    {
         public  bool  EndFollow { get; set; }
         public  int Type { get; set; }
        
    }
}
