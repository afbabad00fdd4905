/*
 * Holds one checklist task: its Checklist and Instruction, the consultant as an AdminModel, a
 * RelatedId with its EntityType, a priority, completion state and timing, and Deleted/DeletedOn
 * with creation and modification times.
 */
using System;
using Common.Data;
using Contracts.Admin.Checklist;

namespace Contracts.Admin.Task
{
    public class ChecklistTask:IdentityModel<string>, ILastModifiedOn
    {
        public Checklist.Checklist Checklist { get; set; }
        public bool Completed { get; set; }
        public Instruction Instruction { get; set; }
        public AdminModel Consultant { get; set; }
        public bool InspectionBreakdown { get; set; }
        public string RelatedId { get; set; }
        public EntityType EntityType { get; set; }
        public Priority Priority { get; set; }
        public  DateTimeOffset CreatedDateTime { get; set;}
        /// <summary>
        /// This is non-nullable, so an unfinished task holds default(DateTimeOffset) here, not
        /// null.
        /// </summary>
        public DateTimeOffset CompletedDate { get; set; }
        public  string CompletedTimeFrame { get; set;  }
        public int Seconds { get; set; }
        public  bool OverTime { get; set;}
        /// <summary>
        /// Active is virtual, so a subclass can override it.
        /// </summary>
        public virtual bool Active { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    

}
