/*
 * Extends Company with its holding company as an object, a list of companies, and supplier, owner
 * and company counts held as plain ints.
 */
using Common.Data;
using System.Collections.Generic;

namespace Contracts.Companies
{
    public class CompanyViewModel : Company
    {
        public virtual Company HoldingCompany { get; set; }
        public int SupplierCount { get; set; }
        public virtual List<Company> Companies { get; set; }
        public int OwnerCount { get; set; }
        public int CompanyCount { get; set; }
    }
}
