/*
 * Command carrying a Type string alongside what IdentityModel<string> provides.
 */
using System;
using Common.Data;

namespace Contracts.InspectionContracts.InspectionType
{
    public class CreateInspectionTypeCommand: IdentityModel<string>
    {
        public string Type { get; set; }
    }
}
