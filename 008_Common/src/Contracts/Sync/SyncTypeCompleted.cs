/*
 * Reports that one type finished syncing, with its start time, status and saved items. The base
 * class stores the items as an untyped ICollection. The generic subclass passes the base a
 * List<object> copy and reads it back as ICollection<T>. ForType builds the generic event from a
 * runtime Type by first copying the items into a List of that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Common.Contracts.Sync
{
    public class SyncTypeCompleted
    {
        public SyncTypeCompleted()
        {

        }

        public SyncTypeCompleted(Type type, DateTimeOffset started, SyncStatus status, ICollection saved)
        {
            Type = type;
            Saved = saved;
            Started = started;
            Status = status;
        }

        public Type Type { get; set; }
        public ICollection Saved { get; set; }
        public SyncStatus Status { get; set; }
        /// <summary>
        /// The parameterised constructor overwrites this default, so only the parameterless path
        /// keeps the creation time.
        /// </summary>
        public DateTimeOffset Started { get; set; } = DateTimeOffset.Now;

        /// <summary>
        /// Each item must already be of the target type or convert to it through IConvertible,
        /// otherwise Convert.ChangeType throws. The result is returned as object.
        /// </summary>
        public static object ForType(Type type, DateTimeOffset started, SyncStatus previousStatus, ICollection saved)
        {
            var forType = typeof(SyncTypeCompleted<>).MakeGenericType(type);
            var asList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

            foreach (var savedItem in saved)
            {
                asList.Add(Convert.ChangeType(savedItem, type));
            }

            // The arguments (start time, status, typed list) match the generic constructor, since
            // List<T> satisfies ICollection<T>.
            return Activator.CreateInstance(forType, new object[] { started, previousStatus, asList });
        }
    }

    public class SyncTypeCompleted<T> : SyncTypeCompleted
    {
        public SyncTypeCompleted()
        {

        }

        /// <summary>
        /// The base receives a List&lt;object&gt; copy, so later changes to the caller's collection
        /// do not reach the stored items.
        /// </summary>
        public SyncTypeCompleted(DateTimeOffset started, SyncStatus status, ICollection<T> saved)
            : base(typeof(T), started, status, saved.Cast<object>().ToList())
        {
        }

        /// <summary>
        /// Hides the base property and builds a new list on every read, so adding to the result
        /// leaves the stored items unchanged.
        /// </summary>
        public new ICollection<T> Saved => base.Saved.Cast<T>().ToList();

        /// <summary>
        /// Passes saved through without conversion, so its elements must already be T.
        /// </summary>
        public static object ForType(DateTimeOffset started, SyncStatus status, ICollection<T> saved)
        {
            return Activator.CreateInstance(typeof(SyncTypeCompleted<>).MakeGenericType(typeof(T)), new object[] { started, status, saved });
        }
    }
}
