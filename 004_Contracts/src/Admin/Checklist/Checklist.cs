/*
 * Checklist entity: a named set of instructions for one Task.EntityType, with a time frame,
 * deletion flags and timestamps.
 */
using Common.Data;
using System;
using System.Collections.Generic;

namespace Contracts.Admin.Checklist
{
    public class Checklist:IdentityModel<string>,ILastModifiedOn
    {
        public string Name { get; set; }
        public Task.EntityType EntityType{ get; set; }
        public double TimeFrame { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance never has a null collection.
        /// </summary>
        public virtual List<Instruction> Instructions { get; set; } = new List<Instruction>();
        public bool Deleted { get; set; }
        public DateTimeOffset DeletedDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
