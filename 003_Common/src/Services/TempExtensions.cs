/*
 * Replaces one item in a list with another and keeps the old item's position when it can.
 * ReplaceItem finds the old item's index, notes whether that index is the last one, removes the
 * item, and then either appends the new item or inserts it at the saved index. If the insert is
 * out of range, it appends instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Common.Collections;

namespace Common.Services
{
    /// <summary>
    /// We'll make a breaking change later, so just stick this in here for now.
    /// </summary>
    public static class TempExtensions
    {
        /// <summary>
        /// Replaces the item in the specified list by using IndexOf with matching for 
        /// <paramref name="toRemove"/> and uses Insert with the same index if possible,
        /// which will drop any items that would be at indicies greater than the list's
        /// current maximum index which changed after the remove occurred; otherwise,
        /// Adds the item to the list.
        /// </summary>
        /// <typeparam name="T">Should be some type that implements equality.</typeparam>
        /// <param name="list">Should not be null.</param>
        /// <param name="toRemove">May be null if the type allows for a null value.</param>
        /// <param name="toInsert">May be null if the type allows for a null value.</param>
        public static void ReplaceItem<T>(this IList<T> list, T toRemove, T toInsert)
        {
            // it is like this because 2 things changed after the first step.
            var index = list.IndexOf(toRemove);

            // calc this for the corner case where there are duplicates; it should be cheap anyway.
            var isCurrentlyLast = list.MaxIndex() == index;

            // The index and the last-position check are taken before this Remove, because after it
            // the index no longer points at the old item; on List<T>, IndexOf and Remove both act
            // on the first match, so duplicates stay consistent.
            list.Remove(toRemove);

            // Example: replacing c in [a,b,c] gives index 2, which is last, so [a,b] becomes
            // [a,b,x]; replacing b gives [a,c] and then [a,x,c].
            if(isCurrentlyLast)
            {
                list.Add(toInsert);
            }
            else
            {
                // When toRemove is absent, IndexOf returns -1 and nothing is removed; unless that
                // counts as last, List<T>.Insert(-1) throws and the catch appends.
                try
                {
                    list.Insert(index, toInsert);
                }
                catch(ArgumentOutOfRangeException)
                {
                    // we added some items somehow?
                    list.Add(toInsert);
                }
            }
        }
    }
}
