/*
 * Owner attachment record with file content and names held as strings, linked to an OwnerModel. It
 * keeps a non-nullable DeleteDate beside the nullable DeletedOn, and UploadedDate beside
 * CreatedOn.
 */
using System;
using Common.Data;

namespace Contracts.Owners
{
    public class OwnerAttachment : IdentityModel<string>, ILastModifiedOn
    {
        public OwnerModel OwnerModel { get; set; }
        public string File { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string OriginalName { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// Not nullable, so an attachment that was never deleted still holds
        /// default(DateTimeOffset) here, not null.
        /// </summary>
        public DateTimeOffset DeleteDate { get; set; }
        public DateTimeOffset UploadedDate { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
