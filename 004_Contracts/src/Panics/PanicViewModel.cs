/*
 * Combines most of Panic's fields with MechanicModel, DriverModel, OwnerModel and SupplierModel
 * links, a ChecklistTask, a CalloutResponder and notes held twice, as PanicNote and
 * PanicNoteViewModel lists. Unlike Panic it holds no UserModel, ClosedDateTime, AssignedUser or
 * RelatedReference, so those must be read from Panic itself. It adds Duration as text, Counter as
 * a double and the LoggedWithNorvelin flag.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.Admin.Task;
using Contracts.drivers;
using Contracts.Mechanics;
using Contracts.Owners;
using Contracts.PanicNotes;
using Contracts.Panics.ExternalResponders;
using Contracts.Suppliers;

namespace Contracts.Panics
{
    public class PanicViewModel : IdentityModel<string>, ILastModifiedOn
    {
        public string PanicReference { get; set; }
        public MechanicModel MechanicModel { get; set; }
        public DriverModel DriverModel { get; set; }
        public OwnerModel OwnerModel { get; set; }
        public SupplierModel SupplierModel { get; set; }
        public string RegistrationNumber { get; set; }
        public string Vehicle { get; set; }
        public PanicStatus PanicStatus { get; set; }
        public DateTimeOffset DateTimeOffset { get; set; }
        /// <summary>
        /// Both note lists are virtual and start null; nothing here keeps PanicNotes and
        /// PanicNoteViewModels in step.
        /// </summary>
        public virtual List<PanicNote> PanicNotes { get; set; }
        public virtual List<PanicNoteViewModel> PanicNoteViewModels { get; set; }
        /// <summary>
        /// Duration is a string while Counter is a double; this type does not derive one from the
        /// other.
        /// </summary>
        public string Duration { get; set; }
        public double Counter { get; set; }
        public string Role { get; set; }
        public bool NewUpdate { get; set; }
        public ChecklistTask ChecklistTask { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// True when the alert was also logged with Norvelin.
        /// </summary>
        public bool LoggedWithNorvelin { get; set; }
        public bool Real { get; set; }
        public string CallOutId { get; set; }
        public string CustId { get; set; }
        public CalloutResponder CalloutResponder { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
