/*
 * Extension helpers for reading from and writing to dictionaries with a fallback value. The
 * GetValueOrDefault overloads only read, while the GetSetDefaultValue overloads store the fallback
 * under a missing key before returning it. Each family has variants for typed dictionaries and for
 * object-valued dictionaries. The object-valued variants convert the stored value through dynamic,
 * so conversions are resolved from the value's runtime type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Collections
{
    public static class DictionaryExtensions
    {
        public static IDictionary<T, object> FromDynamic<T>(this IDictionary<T, object> input)
        {
            // Copies the entries into a new Dictionary. ToDictionary is called without a comparer,
            // so the copy uses the default key equality rather than the source's comparer.
            return input.ToDictionary(x => x.Key, y => y.Value);
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, object> input, TKey key,
            System.Func<TValue> defaultValueGetter = null)
        {
            // With no factory supplied, a missing key yields default(TValue).
            defaultValueGetter ??= () => default;

            if (!input.ContainsKey(key))
            {
                return defaultValueGetter();
            }
            // Casting through dynamic applies conversions based on the runtime type. A boxed int 5
            // read as long returns 5L, whereas a plain cast from object would throw
            // InvalidCastException. When no conversion exists, the failure surfaces at runtime.
            return (TValue)(dynamic)input[key];
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> input, TKey key,
            TValue defaultValue = default)
        {
            if (!input.ContainsKey(key))
            {
                // Only a missing key falls back. A key stored with a null value returns that null.
                return defaultValue;
            }
            return input[key];
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, object> input, TKey key,
            TValue defaultValue = default)
        {
            if (!input.ContainsKey(key))
            {
                return defaultValue;
            }
            return (TValue)(dynamic)input[key];
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> input, TKey key,
            System.Func<TValue> defaultValueGetter = null)
        {
            defaultValueGetter ??= () => default;

            if (!input.ContainsKey(key))
            {
                return defaultValueGetter();
            }
            return input[key];
        }

        public static TValue GetSetDefaultValue<TKey, TValue>(this IDictionary<TKey, object> input, TKey key,
            TValue defaultValue = default)
        {
            if (!input.ContainsKey(key))
            {
                // The fallback is written back, so later calls return the stored value. On an
                // empty dictionary, GetSetDefaultValue("n", 5) stores and returns 5, and a
                // following GetSetDefaultValue("n", 7) still returns 5.
                input[key] = defaultValue;
            }
            return (TValue)(dynamic)input[key];
        }

        public static TValue GetSetDefaultValue<TKey, TValue>(this IDictionary<TKey, TValue> input, TKey key,
            TValue defaultValue = default)
        {
            if (!input.ContainsKey(key))
            {
                input[key] = defaultValue;
            }
            return input[key];
        }

        public static TValue GetSetDefaultValue<TKey, TValue>(this IDictionary<TKey, object> input, TKey key,
            System.Func<TValue> defaultValueGetter = null)
        {
            defaultValueGetter ??= () => default;

            // The factory runs only when the key is absent, so an existing entry never triggers
            // its cost.
            if (!input.ContainsKey(key))
            {
                input[key] = defaultValueGetter();
            }
            return (TValue)(dynamic)input[key];
        }

        public static TValue GetSetDefaultValue<TKey, TValue>(this IDictionary<TKey, TValue> input, TKey key,
            System.Func<TValue> defaultValueGetter = null)
        {
            defaultValueGetter ??= () => default;

            if (!input.ContainsKey(key))
            {
                input[key] = defaultValueGetter();
            }
            return input[key];
        }
    }
}
