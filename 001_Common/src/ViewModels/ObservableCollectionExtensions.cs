/*
 * Merges a new list into a displayed Collection in three steps: update or replace matching target
 * items, remove unmatched ones, then insert update items that have no match. Matching uses a
 * caller-supplied comparer between the target and update types, and a mapper turns a new update
 * item into a target item. The shorter overloads fill in defaults: no updater, every target item
 * considered, none ignored. BulkObservableCollection targets are merged on the main thread inside
 * a bulk operation, ObservableCollectionEx targets inside delayed-notification scopes, and other
 * collections directly.
 */
using Common.Collections;
using Common.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.ViewModels
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Matches by Equals and adds new items unchanged. With no updater, each matched target
        /// item is overwritten by its equal update item.
        /// </summary>
        public static void ReplaceAllCustom<T>(this Collection<T> targetCollection, IEnumerable<T> updateCollection)
        {
            UpdateItems(targetCollection,
                        updateCollection,
                        (x, y) => Equals(x, y),
                        x => x);
        }
        public static void UpdateItems<T1, T2>(this Collection<T1> targetCollection, IEnumerable<T2> updateCollection, Func<T1, T2, bool> comparer, Func<T2, T1> mapper)
        {
            UpdateItems(targetCollection,
                        updateCollection,
                        comparer,
                        mapper,
                        null,
                        t => true);
        }

        public static void UpdateItems<T1, T2>(this Collection<T1> targetCollection, IEnumerable<T2> updateCollection, Func<T1, T2, bool> comparer, Func<T2, T1> mapper, Action<T1, T2> updater)
        {
            UpdateItems(targetCollection,
                        updateCollection,
                        comparer,
                        mapper,
                        updater,
                        t => true);
        }

        public static void UpdateItems<T1, T2>(this Collection<T1> targetCollection, IEnumerable<T2> updateCollection, Func<T1, T2, bool> comparer, Func<T2, T1> mapper, Action<T1, T2> updater, Func<T1, bool> targetFilter)
        {
            UpdateItems(targetCollection,
                        updateCollection,
                        comparer,
                        mapper,
                        updater,
                        targetFilter,
                        t => false);
        }

        /// <summary>
        /// targetFilter limits which existing items can be updated or removed. ignoreItem keeps an
        /// unmatched item that would otherwise be removed. A null updateCollection leaves the
        /// target untouched.
        /// </summary>
        public static void UpdateItems<T1, T2>(this Collection<T1> targetCollection, IEnumerable<T2> updateCollection, Func<T1, T2, bool> comparer, Func<T2, T1> mapper, Action<T1, T2> updater, Func<T1, bool> targetFilter, Func<T1, bool> ignoreItem)
        {   
            if (updateCollection == null)
                return;
            
            var itemsToRemove = new List<T1>();

            if (targetCollection is BulkObservableCollection<T1> bulkObservable)
            {   
                // Queued to the main thread and not awaited, so the method returns before this
                // merge runs and updateCollection is enumerated later.
                Device.BeginInvokeOnMainThread(() =>
                {
                    using (bulkObservable.BeginBulkOperation())
                    {
                        UpdateExistingItemsAndIdentifyRemovedItems(targetCollection, updateCollection, comparer, mapper, updater, itemsToRemove, targetFilter, ignoreItem);

                        RemoveOldItemsFromTarget(targetCollection, itemsToRemove);

                        AddNewItemsToTarget(targetCollection, updateCollection, comparer, mapper);
                    }
                });
            }
            else if(targetCollection is ObservableCollectionEx<T1> noEventsCollection)
            {
                // Each of the three steps runs in its own DelayNotifications scope.
                using (noEventsCollection.DelayNotifications())
                {
                    UpdateExistingItemsAndIdentifyRemovedItems(targetCollection, updateCollection, comparer, mapper, updater, itemsToRemove, targetFilter, ignoreItem);
                }

                using (noEventsCollection.DelayNotifications())
                {
                    RemoveOldItemsFromTarget(targetCollection, itemsToRemove);
                }

                using (noEventsCollection.DelayNotifications())
                {
                    AddNewItemsToTarget(targetCollection, updateCollection, comparer, mapper);
                }
            }
            else
            {
                UpdateExistingItemsAndIdentifyRemovedItems(targetCollection, updateCollection, comparer, mapper, updater, itemsToRemove, targetFilter, ignoreItem);

                RemoveOldItemsFromTarget(targetCollection, itemsToRemove);

                AddNewItemsToTarget(targetCollection, updateCollection, comparer, mapper);
            }
        }

        private static void UpdateExistingItemsAndIdentifyRemovedItems<T1, T2>(Collection<T1> targetCollection, IEnumerable<T2> updateCollection, Func<T1, T2, bool> comparer, Func<T2, T1> mapper, Action<T1, T2> updater, List<T1> itemsToRemove, Func<T1, bool> targetFilter, Func<T1, bool> ignoreItem)
        {
            // Filtered items are copied first because replacing slots below changes the collection
            // being walked.
            var targetItems = targetCollection.Where(targetFilter).ToArray();

            for (int i = 0; i < targetItems.Length; i++)
            {
                var targetItem = targetItems[i];

                // updateCollection is scanned once per target item, so the cost is target count
                // times update count, and a lazy sequence is re-evaluated on each scan. The match
                // is kept as a list, so a default value such as 0 still counts as a match.
                var matches = updateCollection.Where(u => comparer(targetItem, u)).Take(1).ToList();
                var updateItem = matches.FirstOrDefault();

                // An unmatched item is removed unless it is ignored, and then it is left as it is.
                // A match runs the updater; without an updater, the target slot is overwritten
                // with the update item converted by mapper.
                if (!matches.Any())
                {
                    if (!ignoreItem(targetItem))
                        itemsToRemove.Add(targetItem);
                }
                else if (updater != null)
                    updater(targetItem, updateItem);
                else
                {
                    var targetIndex = targetCollection.IndexOf(targetItem);
                    targetCollection[targetIndex] = mapper(updateItem);
                }
            }
        }

        private static void RemoveOldItemsFromTarget<T1>(Collection<T1> targetCollection, IEnumerable<T1> itemsToRemove)
        {
            foreach (var itemToRemove in itemsToRemove)
            {
                targetCollection.Remove(itemToRemove);
            }
        }

        private static void AddNewItemsToTarget<T1, T2>(Collection<T1> targetCollection, IEnumerable<T2> updateCollection, Func<T1, T2, bool> comparer, Func<T2, T1> mapper)
        {
            // Materialised before any insert, so the Any checks do not see items added in this
            // loop.
            var itemsToAdd = updateCollection
                                .Where(updateItem => !targetCollection.Any(existingItem => comparer(existingItem, updateItem)))
                                .ToList();

            foreach (var addData in itemsToAdd)
            {
                // The position comes from default equality on the update sequence, not from
                // comparer. Example: update [A, B, C], target [A, C]. B sits at index 1, and if
                // index 1 exists in the target, B is inserted there, giving [A, B, C]; otherwise
                // it is appended.
                int indexToInsert = updateCollection.IndexOf(addData);
                if (targetCollection.IndexExists(indexToInsert))
                {
                    targetCollection.Insert(indexToInsert, mapper(addData));
                }
                else
                {
                    targetCollection.Add(mapper(addData));
                }
            }
        }

        static int IndexOf<TSource>(this IEnumerable<TSource> list, TSource value) 
            => IndexOf(list, value, EqualityComparer<TSource>.Default);

        /// <summary>
        /// Returns the zero-based position of the first equal element, or -1 when none matches.
        /// </summary>
        static int IndexOf<TSource>(this IEnumerable<TSource> list, TSource value, IEqualityComparer<TSource> comparer)
        {
            int index = 0;
            foreach (TSource y in list)
            {
                if (comparer.Equals(y, value))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
    }
}
