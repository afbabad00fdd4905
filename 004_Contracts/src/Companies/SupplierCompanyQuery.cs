/*
 * Holds only an optional LastUpdatedSince time, like OwnerCompanyQuery, with no base type.
 */
using System;

namespace Contracts.Companies
{
   public class SupplierCompanyQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
