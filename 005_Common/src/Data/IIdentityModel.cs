using System;

namespace Common.Data
{
    public interface IIdentityModel
    {
        object Id { get; set; }
    }

    public interface IIdentityModel<TIdentity> : IIdentityModel
    {
        new TIdentity Id { get; set; }
    }

    public interface IUniqueIdentityModel
    {
        Guid Identifier { get; set; }
    }

    public interface ICreatedOn
    {
        DateTimeOffset CreatedOn { get; set; }
    }

    public interface ILastModifiedOn
    {
        DateTimeOffset? LastModifiedOn { get; set; }
    }

    public interface ILastUpdatedSince
    {
        DateTimeOffset? LastUpdatedSince { get; set; }
    }

    public interface IDeleted
    {
        bool Deleted { get; set; }
    }

    public interface IDeletedOn
    {
        DateTimeOffset? DeletedOn { get; set; }
    }

    public interface ISoftDelete
    {
        bool Active { get; set; }
    }
}
