using System;

namespace Common.Data
{
    public interface IExtendedFieldValue : IDeleted, IDeletedOn, ILastModifiedOn
    {
        string Key { get; set; }
        object Value { get; set; }
        decimal? IndexedNumber { get; }
        DateTimeOffset? IndexedDateTime { get; }
        bool? IndexedBoolean { get; }
        T GetValueAs<T>(T defaultValue = default, bool strict = false);
    }

    public enum ExtendedFieldValueFilterMatchMethod
    {
        AnyContains,
        AllContains,
        AllEquals,
        AnyEquals,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual
    }
}
