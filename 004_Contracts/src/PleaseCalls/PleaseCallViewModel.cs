/*
 * Combines PleaseCall fields with MechanicModel, DriverModel, OwnerModel and SupplierModel links,
 * a ChecklistTask and the note list. It drops UserModel, RelatedReference, AssignedUser and
 * ClosedDateTime, and unlike PanicViewModel has no note view-model list or responder data.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.Admin.Task;
using Contracts.drivers;
using Contracts.Mechanics;
using Contracts.Owners;
using Contracts.PleaseCallNote;
using Contracts.Suppliers;

namespace Contracts.PleaseCalls
{
    public class PleaseCallViewModel : IdentityModel<string>, ILastModifiedOn
    {
        public string PleaseCallReference { get; set; }
        public MechanicModel MechanicModel { get; set; }
        public DriverModel DriverModel { get; set; }
        public OwnerModel OwnerModel { get; set; }
        public SupplierModel SupplierModel { get; set; }
        public PleaseCallStatus PleaseCallStatus { get; set; }
        public DateTimeOffset DateTimeOffset { get; set; }
        /// <summary>
        /// Fully qualified because PleaseCallNote is also a namespace under Contracts, which the
        /// bare name would resolve to before the using directive applies.
        /// </summary>
        public virtual List<PleaseCallNote.PleaseCallNote> PleaseCallNotes { get; set; }
        public string Duration { get; set; }
        public double Counter { get; set; }
        public string Role { get; set; }
        public bool NewUpdate { get; set; }
        public ChecklistTask ChecklistTask { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
