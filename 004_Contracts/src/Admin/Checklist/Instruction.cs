/*
 * Instruction entity: one action within a Checklist, with a time frame, an Order position,
 * deletion flags and timestamps.
 */
using System;
using Common.Data;
namespace Contracts.Admin.Checklist
{
    public class Instruction:IdentityModel<string>,ILastModifiedOn
    {
        public virtual Checklist Checklist { get; set; }
        public string Action { get; set; }
        public double TimeFrame { get; set; }
        public int Order { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// Non-nullable, so it holds default(DateTimeOffset) unless set; DeletedOn is the nullable
        /// counterpart.
        /// </summary>
        public DateTimeOffset DeleteDate { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
