/*
 * A file attached to a supplier, kept with its stored name, file type and original name, plus
 * upload and soft-delete times.
 */
namespace Contracts.Suppliers
{
    using System;

    using Common.Data;

    /// <summary>
    /// The supplier attachment.
    /// </summary>
    public class SupplierAttachment : IdentityModel<string>, ILastModifiedOn
    {
        public SupplierModel SupplierModel { get; set; }

        public string File { get; set; }

        public string FileName { get; set; }

        public string FileType { get; set; }

        public string OriginalName { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// DeleteDate is non-nullable and sits alongside the nullable DeletedOn. They are separate
        /// fields, and nothing in this class keeps them in step.
        /// </summary>
        public DateTimeOffset DeleteDate { get; set; }

        public DateTimeOffset UploadedDate { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }

        public DateTimeOffset? DeletedOn { get; set; }

        public DateTimeOffset CreatedOn { get; set; }
    }
}
