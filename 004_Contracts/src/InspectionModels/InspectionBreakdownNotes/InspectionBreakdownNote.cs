using System;
using Contracts.InspectionModels.Inspectionbreakdowns;
using Contracts.Users;
using Contracts.BreakdownNotes;
using Common.Data;

namespace Contracts.InspectionModels.InspectionBreakdownNotes
{
    /// <summary>
    /// A note on an inspection breakdown, with optional follow-up scheduling and edit tracking.
    /// </summary>
    public class InspectionBreakdownNote : IdentityModel<string>, ILastModifiedOn
    {
        /// <summary>
        /// Has this note being queued for follow-up?
        /// </summary>
        public bool FollowUp { get; set; }

        /// <summary>
        /// Time after which the notification should be sent
        /// </summary>
        public int FollowUpTime { get; set; }

        /// <summary>
        /// Time after which the follow-up was created
        /// </summary>
        public DateTimeOffset FollowUpDate { get; set; }

        /// <summary>
        /// InspectionBreakdown which this note pertains to
        /// </summary>
        public InspectionBreakdown InspectionBreakdown { get; set; }


        /// <summary>
        /// The actual note entered by the user
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// The date the note was entered
        /// </summary>
        public DateTimeOffset CreateDateTime { get; set; }

        /// <summary>
        /// The user that entered the note        
        /// </summary>
        public UserModel UserModel { get; set; }

        /// <summary>
        /// The NoteType this note pertains to
        /// </summary>
        public NoteType NoteType { get; set; }

        /// <summary>
        /// Id of the Quote, Condition Report, Job Card or Credit Note associated with this note.  When null, the note just contains
        /// </summary>
        public string RelatedEntityId { get; set; }

        /// <summary>
        /// Truck or Mechanic
        /// </summary>
        public string Role { get; set; }

        /// <summary>
        /// Keeps the note text as first entered, so edits to Note do not lose it.
        /// </summary>
        public string OriginalNote { get; set; }

        /// <summary>
        /// The user that last edited this note        
        /// </summary>
        public UserModel ModifiedUserModel { get; set; }

        /// <summary>
        /// Is the user allowed to edit this note?
        /// </summary>
        public bool DenyModify { get; set; }
        /// <summary>
        /// Coordinates are strings, as on the breakdown itself.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    /// <summary>
    /// A note widened with display data for the breakdown notes screen.
    /// </summary>
    public class InspectionBreakdownNoteViewModel : InspectionBreakdownNote
    {
        // Summary:
        //     Full name of user who made instruction set this note
        public string FullName { get; set; }

        // Summary:
        //     Whether Resolved button should be enabled ( need to prevent ppl from set to
        //     resolved unless a mechanic has closed the break
        public bool AllowResolve { get; set; }

        // Summary:
        //     Cellphone number of user who made note. Used to Apple Call
        public string Cell { get; set; }

        // Summary:
        //     If status is resolved then dont allow follow up
        public bool AllowFollowUp { get; set; }

        // Summary:
        //     When follow up is set remaining countdown is stored here as a second to update
        //     UI
        public int FollowUpRemain { get; set; }

        // Summary:
        //     Merchant Fuel or Non Merchant Fuel?
        public string Type { get; set; }
    }
}
