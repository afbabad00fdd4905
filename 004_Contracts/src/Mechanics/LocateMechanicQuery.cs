/*
 * Paged mechanic search filtered by name, fault, inspection flag, supplier id and a range held as
 * a string.
 */
using Common.Queries;
using System;

namespace Contracts.Mechanics
{
    public class LocateMechanicQuery : PagedWithTextQuery
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string FullName { get; set; }
        public string Fault { get; set; }
        public bool Inspection { get; set; }
        public string Range { get; set; }

        public string SupplierId { get; set; }
    }
}
