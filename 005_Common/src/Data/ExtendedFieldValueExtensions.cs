/*
 * Key-based helpers over collections of extended field values. Lookups match on Key, skip items
 * flagged Deleted and return the first match; the set, dictionary and merge helpers all go through
 * SetValueByKey, which updates the found item or creates one and appends it when the source is a
 * mutable list or collection.
 */
using Common.Json;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Common.Data
{
    public static class ExtendedFieldValueExtensions
    {
        public static bool ContainsKey(this IEnumerable<IExtendedFieldValue> list, string key)
        {
            return list.Any(x => x.Key == key && !x.Deleted);
        }

        public static TExtendedFieldValue GetByKey<TExtendedFieldValue>(this IEnumerable<TExtendedFieldValue> list, string key, TExtendedFieldValue defaultValue = default)
            where TExtendedFieldValue : IExtendedFieldValue
        {
            // Key comparison is ordinal and case-sensitive; a soft-deleted item with the same key
            // is invisible here, so setting that key later creates a second item.
            var firstItem = list.FirstOrDefault(x => x.Key == key && !x.Deleted);

            if (firstItem == null)
                return defaultValue;

            return firstItem;
        }

        public static T GetValueByKey<TExtendedFieldValue, T>(this IEnumerable<TExtendedFieldValue> list, string key, T defaultValue = default)
            where TExtendedFieldValue : IExtendedFieldValue, new()
        {
            var firstItem = GetByKey(list, key, new TExtendedFieldValue());

            return firstItem.GetValueAs(defaultValue);
        }


        public static T GetValueByKey<T>(this IEnumerable<IExtendedFieldValue> list, string key, T defaultValue = default)
        {
            // A missing key falls back to an empty ExtendedFieldValue whose null Value makes
            // GetValueAs return defaultValue.
            var firstItem = GetByKey<IExtendedFieldValue>(list, key, new ExtendedFieldValue());
            return firstItem.GetValueAs(defaultValue);
        }

        public static T SetValueByKey<TExtendedFieldValue, T>(this IEnumerable<TExtendedFieldValue> source, string key, T value)
            where TExtendedFieldValue : IExtendedFieldValue, new()
        {
            var item = source.GetByKey(key);

            if (item == null)
            {
                item = new TExtendedFieldValue();
                item.Key = key;
                // If the source is neither an IList nor an ICollection, the new item is filled in
                // but kept nowhere.
                if (source is IList list)
                    list.Add(item);
                else if (source is ICollection<TExtendedFieldValue> collection)
                    collection.Add(item);
            }

            // If the input is an extended *property* value, copy the indexed value to the correct column
            if (value is IExtendedFieldValue extendedFieldValue)
            {
                // Takes the first non-null typed column, then the raw Value, so an item whose
                // Value was int 5 arrives as decimal 5 from IndexedNumber; IndexedString is never
                // used.
                item.Value =
                   extendedFieldValue.IndexedBoolean

                       ?? (object)extendedFieldValue.IndexedNumber

                       ?? (object)extendedFieldValue.IndexedDateTime

                       ?? extendedFieldValue.Value

                       ;
            }
            else
            {
                item.Value = value;
            }

            // Uses the local-offset clock, unlike the UTC defaults on ExtendedFieldValue.
            item.LastModifiedOn = DateTimeOffset.Now;

            return value;
        }

        public static void SetValuesFromDictionary<TExtendedFieldValue>(this IEnumerable<TExtendedFieldValue> source, IDictionary<string, object> input,
            bool ignoreNulls = true, bool deleteMissingItems = false)
            where TExtendedFieldValue : IExtendedFieldValue, new()
        {
            if (input == null) return;

            foreach (var item in input)
            {
                // With ignoreNulls, null entries leave existing values untouched rather than
                // clearing them.
                if (!ignoreNulls || item.Value != null)
                    source.SetValueByKey(item.Key, item.Value);
            }

            if (deleteMissingItems)
            {
                // Flags every source item whose key is absent from input, judged by the
                // dictionary's own comparer, and refreshes DeletedOn even on items already
                // deleted. Keys skipped above for null values still count as present.
                foreach (var item in source)
                {
                    if (!input.ContainsKey(item.Key))
                    {
                        item.Deleted = true;
                        item.DeletedOn = DateTimeOffset.Now;
                    }
                }
            }
        }

        public static List<TExtendedFieldValue> Merge<TExtendedFieldValue>(this IEnumerable<TExtendedFieldValue> source, IEnumerable<IExtendedFieldValue> additional,
            bool ignoreNulls = true)
            where TExtendedFieldValue : IExtendedFieldValue, new()
        {
            foreach (var item in additional)
            {
                if (!ignoreNulls || item.Value != null)
                    source.SetValueByKey(item.Key, item);
            }

            // Returns a new list over source; added items appear in it only if source accepted
            // them.
            return source.ToList();
        }


        public static List<TExtendedFieldValue> Merge<TExtendedFieldValue>(this IEnumerable<TExtendedFieldValue> source, IDictionary<string, object> additional,
            bool ignoreNulls = true)
            where TExtendedFieldValue : IExtendedFieldValue, new()
        {
            foreach (var item in additional)
            {
                if (!ignoreNulls || item.Value != null)
                    source.SetValueByKey(item.Key, item.Value);
            }

            return source.ToList();
        }
    }
}
