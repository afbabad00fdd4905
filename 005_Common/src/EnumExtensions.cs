using System;
using System.Collections.Generic;
using System.Linq;

namespace Common {
    /// <summary>
    /// The flag helpers all cast through int, so they suit enums whose underlying type is int.
    /// </summary>
    public static class EnumExtensions {
        /// <summary>
        /// Determines if the current enumeration has any of the given values.
        /// </summary>
        /// <typeparam name="T">The type of values contained in the enumeration.</typeparam>
        /// <param name="type">The enumeration instance to check for multiple values.</param>
        /// <param name="values">One or more enumeration values to compare against the enumeration instance.</param>
        /// <returns>True if the current enumeration has one or more of the values specified.</returns>
        public static bool HasAny<T>(this Enum type, params T[] values) {
            return values.Any(val => Has(type, val));
        }

        /// <summary>
        /// Determines if the current enumeration has all of the given values.
        /// </summary>
        /// <typeparam name="T">The type of values contained in the enumeration.</typeparam>
        /// <param name="type">The enumeration instance to check for multiple values.</param>
        /// <param name="values">One or more enumeration values to compare against the enumeration instance.</param>
        /// <returns>True if the current enumeration has all of the values specified.</returns>
        public static bool HasAll<T>(this Enum type, params T[] values) {
            return values.All(val => Has(type, val));
        }

        /// <summary>
        /// Determines if the current enumeration has the given value.
        /// </summary>
        /// <typeparam name="T">The type of values contained in the enumeration.</typeparam>
        /// <param name="type">The enumeration instance to check for a value.</param>
        /// <param name="value">An enumeration value to compare against the enumeration instance.</param>
        /// <returns>True if the current enumeration has the value specified.</returns>
        public static bool Has<T>(this Enum type, T value) {
            try {
                // A value of zero always matches. Any cast failure, for example from a non-int
                // enum, returns false rather than throwing.
                return (((int)(object)type & (int)(object)value) == (int)(object)value);
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Determines if the current enumeration is the given value.
        /// </summary>
        /// <typeparam name="T">The type of values contained in the enumeration.</typeparam>
        /// <param name="type">The enumeration instance to check for a value.</param>
        /// <param name="value">An enumeration value to compare against the enumeration instance.</param>
        /// <returns>True if the current enumeration is the value specified.</returns>
        public static bool Is<T>(this Enum type, T value) {
            try {
                return (int)(object)type == (int)(object)value;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Appends one enumerated value to the current enumerated value.
        /// </summary>
        /// <typeparam name="T">The type of values contained in the enumeration.</typeparam>
        /// <param name="type">An enumerated value to append to.</param>
        /// <param name="value">An enumerated value to append to the current enumeration.</param>
        /// <returns>The appended value.</returns>
        public static T Add<T>(this Enum type, T value) {
            try {
                // Cast failures are rethrown as ArgumentException with the enum name.
                return (T)(object)((int)(object)type | (int)(object)value);
            } catch (Exception ex) {
                throw new ArgumentException(
                    $"Could not append value from enumerated type '{typeof(T).Name}'.", ex);
            }
        }

        /// <summary>
        /// Removes one enumerated value from the current enumerated value.
        /// </summary>
        /// <typeparam name="T">The type of values contained in the enumeration.</typeparam>
        /// <param name="type">An enumerated value to remove from.</param>
        /// <param name="value">An enumerated value to remove from the current enumeration.</param>
        /// <returns>The removed value.</returns>
        public static T Remove<T>(this Enum type, T value) {
            try {
                return (T)(object)((int)(object)type & ~(int)(object)value);
            } catch (Exception ex) {
                throw new ArgumentException(
                    $"Could not remove value from enumerated type '{typeof(T).Name}'.", ex);
            }
        }

        public static T[] GetFlags<T>(this Enum enumeration) {
            // Every defined value, including a zero member, is checked with Has, so a zero member
            // is always included in the result.
            var enumerations = Enum.GetValues(enumeration.GetType());
            return enumerations.Cast<object>()
                                .Where(possibleValue => enumeration.Has(possibleValue))
                                .Select(possibleValue => (T)possibleValue).ToArray();
        }

        public static T CombineAsEnumerationFlags<T>(this IEnumerable<T> enumerationList)
            where T : struct, IComparable {
            if (!typeof(T).IsEnum) {
                throw new Exception($"{typeof(T).FullName} is not an Enumeration");
            }

            // Both an empty list and a non-enum T throw, so the result always has at least one
            // item.
            if (!enumerationList.Any()) {
                throw new Exception("No items to combine");
            }

            // get the first item from the list, so we know which enum the items are, and use this as the first value.
            var result = enumerationList.First();
            // Do the OR Flag operation on the rest of the items in the list.
            foreach (var enumItem in enumerationList.Except(new[] { result })) {
                // Except drops every duplicate of the first item and distinct-ifies the rest.
                // Because OR is idempotent, the combined value is unchanged.
                result = (T)(object)((int)(object)result | (int)(object)enumItem);
            }

            return result;
        }
    }
}
