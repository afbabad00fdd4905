/*
 * Lists one mechanic under a supplier and company, with IDNumber, a contact number and a
 * non-nullable DateAdded.
 */
using System;

namespace Contracts.Reporting
{
    public class SupplierReport
    {
        public string CompanyName { get; set; }
        public string Supplier { get; set; }
        public string Mechanic { get; set; }
        public string IDNumber { get; set; }
        public string ContactNumber { get; set; }
        public DateTimeOffset DateAdded { get; set; }
    }
}
