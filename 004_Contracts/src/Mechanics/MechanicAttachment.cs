/*
 * A stored image linked to a mechanic, with its kind, upload time and soft-delete state.
 */
using System;
using Common.Data;

namespace Contracts.Mechanics
{
    public class MechanicAttachment : IdentityModel<string>, ILastModifiedOn
    {
        public MechanicModel MechanicModel { get; set; }

        public string Image { get; set; }
        public ImageType ImageType { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// UploadedDate and CreatedOn are separate values, and nothing here keeps them equal.
        /// </summary>
        public DateTimeOffset UploadedDate { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
