/*
 * Reports which items of one type were deleted. It has the same shape as SyncTypeCompleted: an
 * untyped base collection, a generic subclass exposing ICollection<T>, and ForType for building
 * the generic event from a runtime Type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Common.Contracts.Sync
{
    public class SyncTypeDeleted
    {
        public SyncTypeDeleted()
        {
        }

        public SyncTypeDeleted(Type type, ICollection deleted)
        {
            Type = type;
            Deleted = deleted;
        }

        public Type Type { get; set; }
        public ICollection Deleted { get; set; }

        /// <summary>
        /// Despite the parameter name, saved holds the deleted items. Each item must be of the type
        /// or convertible via IConvertible, else Convert.ChangeType throws.
        /// </summary>
        public static object ForType(Type type, ICollection saved)
        {
            var forType = typeof(SyncTypeDeleted<>).MakeGenericType(type);
            var asList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

            foreach (var savedItem in saved)
            {
                asList.Add(Convert.ChangeType(savedItem, type));
            }

            return Activator.CreateInstance(forType, new object[] { asList });
        }
    }

    public class SyncTypeDeleted<T> : SyncTypeDeleted
    {
        public SyncTypeDeleted()
        {
        }

        /// <summary>
        /// Stores a List&lt;object&gt; copy of the items in the base.
        /// </summary>
        public SyncTypeDeleted(ICollection<T> deleted)
            : base(typeof(T), deleted.Cast<object>().ToList())
        {
        }

        /// <summary>
        /// Each read returns a fresh list, so edits to it are not kept.
        /// </summary>
        public new ICollection<T> Deleted => base.Deleted.Cast<T>().ToList();

        public static object ForType(ICollection<T> saved)
        {
            return Activator.CreateInstance(typeof(SyncTypeDeleted<>).MakeGenericType(typeof(T)), new object[] { saved });
        }
    }
}
