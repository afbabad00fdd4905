/*
 * Carries the editable fields of an inspection breakdown: vehicle identifiers, status and type,
 * description, quote, warranty and reporter details, categories and handover notes. Images come
 * both as plain strings and as InspectionBreakdownImagery records. QuoteValue and Warranty are
 * strings, so no numeric or enum check happens at this level.
 */
using Common.Data;
using Contracts.Breakdown;
using Contracts.InspectionModels.Enums;
using Contracts.InspectionModels.InspectionBreakdownImages;
using System.Collections.Generic;

namespace Contracts.InspectionContracts.InspectionBreakdowns
{
    public class UpdateInspectionBreakdownCommand : IdentityModel<string>
    {
        public string FleetNumber { get; set; }

        public string OrderNumber { get; set; }

        public string RegistrationNumber { get; set; }

        public string Vehicle { get; set; }

        public InspectionBreakdownStatus InspectionBreakdownStatus { get; set; }

        public BreakdownType BreakdownType { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// A list of strings, while Imagery below holds InspectionBreakdownImagery objects; the two
        /// lists are separate, and nothing here keeps them in step.
        /// </summary>
        public List<string> Images { get; set; }

        public string LicenseDisk { get; set; }

        public BreakdownReferenceModel BreakdownReference { get; set; }

        public virtual List<InspectionBreakdownImagery> Imagery { get; set; }

        public string VinNumber { get; set; }
        
        public string CaseNumber { get; set; }
        
        public string QuoteValue { get; set; }
        
        public string Warranty { get; set; }
        
        public string ReportedBy { get; set; }
        
        public string ContactNumber { get; set; }
        
        public string CompanyName { get; set; }
        
        public string DealershipOfPurchase { get; set; }
        
        public string BreakdownCategory { get; set; }
        
        public string BreakdownSubcategory { get; set; }
        
        public string HandoverNotes { get; set; }

        public string QuoteNumber { get; set; }
        
        public string JobcardNumber { get; set; }

        public string Emails { get; set; }

        /// <summary>
        /// IgnoreStatus and Inactive are both false unless the caller sets them.
        /// </summary>
        public bool IgnoreStatus { get; set; }

        public bool Inactive { get; set; }
    }
}
