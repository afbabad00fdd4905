/*
 * Query filter for checklists by related record, numeric type, entity type and an optional
 * last-updated cutoff.
 */
using System;

namespace Contracts.Admin.Checklist
{
    public class SearchChecklistByEntityQuery
    {
        public string RelatedId { get;set;}
        public int Type { get;set;}
        public Task.EntityType EntityType { get; set; }
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
