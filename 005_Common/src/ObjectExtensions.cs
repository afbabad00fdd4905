/*
 * Extension methods on any object for copying properties between objects, null and emptiness
 * checks, lenient parsing, type conversion, and flattening an object graph into a query string.
 * IsCastableTo is the base type test behind IsA, ToInteger, ChangeToType and Number's object
 * comparisons. ToQueryString fills a QueryStringSerializationOptions. ToQueryStringItems then
 * recurses through scalars, dictionaries, sequences and plain objects, sharing one list of visited
 * objects so cycles end.
 */
namespace Common
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using Newtonsoft.Json;
    using System.Globalization;

    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Int32.TryParse(System.String,System.Int32@)")]
    public static class ObjectExtensions
    {
        /// <summary>
        /// Copies in the other direction by handing source and target to CopyValuesFrom swapped.
        /// </summary>
        public static void CopyValuesTo<T>(this T source, object target, bool throwException = false)
           where T : class
        {
            CopyValuesFrom(target, source, throwException);
        }

        /// <summary>
        /// Copies readable public properties of source onto same-named readable, writable public
        /// properties of target. By default every exception is swallowed, so a failed copy can
        /// leave target partly or wholly unchanged.
        /// </summary>
        public static void CopyValuesFrom<T>(this T target, object source, bool throwException = false)
        {
            try
            {
                if (source == null)
                {
                    return;
                }

                // When the types differ, source is first reshaped into target's type through a
                // JSON round trip, so matching then follows JSON property names. For example, an
                // object of another class with Name "x" and Age 3 becomes {"Name":"x","Age":3} and
                // then an instance of target's type. Reference loops are left out of the JSON
                // rather than failing.
                if (source.GetType() != target.GetType())
                {
                    var sourceString = JsonConvert.SerializeObject(source, new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    });

                    // A source that serializes to a JSON array, such as a list, is not copied at
                    // all.
                    if (sourceString.StartsWith("["))
                    {
                        return;
                    }

                    // Strings and primitives are deserialized without a target type, so the copy
                    // then reads properties from whatever Json.NET returns for them.
                    if ((source is string) || source.GetType().GetTypeInfo().IsPrimitive)
                    {
                        source = JsonConvert.DeserializeObject(sourceString);
                    }
                    else
                    {
                        source = JsonConvert.DeserializeObject(sourceString, target.GetType());
                    }
                }

                var sourceProps = source.GetType().GetProperties().Where(prop => prop.CanRead);
                var destProps = target.GetType().GetProperties().Where(prop => prop.CanRead && prop.CanWrite);

                foreach (var prop in sourceProps)
                {
                    try
                    {

                        var destProp = destProps.FirstOrDefault(x => x.Name == prop.Name);
                        if (destProp == null)
                        {
                            continue;
                        }

                        var destV = destProp.GetValue(target);
                        var sourceV = prop.GetValue(source);
                        // Only identical references are skipped. Value types are boxed separately,
                        // so equal values are still written again.
                        if (destV == sourceV)
                        {
                            continue;
                        }

                        // A null source value never clears a target property.
                        if (sourceV != null)
                        {
                            destProp.SetValue(target, sourceV);
                        }
                    }
                    catch (Exception)
                    {
                        // A failure on one property stops only that property unless throwException
                        // asks for the exception.
                        if (throwException)
                        {
                            throw;
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (throwException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// IsNull boxes current, so a value type counts as null only when it is a Nullable without
        /// a value.
        /// </summary>
        public static T ValueOrDefault<T>(this T current, T defaultValue)
        {
            if (current.IsNull())
            {
                return defaultValue;
            }

            return current;
        }

        public static bool IsNotNull(this object current)
        {
            return !current.IsNull();
        }

        public static bool IsNull(this object current)
        {
            return object.Equals(current, null);
        }

        /// <summary>
        /// Takes the first run of digits in the text. "abc123def45" gives 123, and "-5" gives 5
        /// because the sign is not matched. Text with no digits, or a run too large for int, gives
        /// null.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static int? ExtractInteger(this object current)
        {
            if (current.IsNullOrEmpty())
            {
                return null;
            }

            var val = Regex.Match(current.ToString(), @"\d+").Value;

            return val.ToInteger();
        }

        public static int? ToInteger(this object current)
        {
            return current.ToInteger(null);
        }

        /// <summary>
        /// A boxed int is returned as it is. Anything else is parsed from its ToString with the
        /// current culture, so 5L or "42" parse while 2.5 or "x" give defaultValue. A null current
        /// reaches ToString and throws.
        /// </summary>
        public static int? ToInteger(this object current, int? defaultValue)
        {
            int result = 0;
            if (current.IsA<int>())
            {
                return (int)current;
            }

            if (int.TryParse(current.ToString(), out result))
            {
                return result;
            }

            return defaultValue;
        }

        public static double? ToNumber(this object current)
        {
            return current.ToNumber(null);
        }

        /// <summary>
        /// Parses ToString with the current culture, so the decimal separator follows that culture.
        /// Text that cannot be parsed gives defaultValue.
        /// </summary>
        public static double? ToNumber(this object current, double? defaultValue)
        {
            double result = 0;
            if (double.TryParse(current.ToString(), out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns false when either side is null, even when both are.
        /// </summary>
        public static bool ToStringEquals(this object current, object other, bool case_sensitive)
        {
            if (current == null)
            {
                return false;
            }

            if (other == null)
            {
                return false;
            }

            return current.ToString().EqualTo(other.ToString(), case_sensitive);
        }

        public static bool ToStringEquals(this object current, object other)
        {
            if (current == null)
            {
                return false;
            }

            if (other == null)
            {
                return false;
            }
            return current.ToString().EqualTo(other.ToString());
        }

        public static string ToStringOrEmpty(this object current)
        {
            return current.ToStringOrOther(string.Empty);
        }

        public static string ToStringOrOther(this object current, string other)
        {
            if (current == null)
            {
                return other;
            }

            return current.ToString();
        }

        public static T As<T>(this object value) where T : class
        {
            return value as T;
        }

        public static bool IsA<T>(this object value)
        {
            return value.IsCastableTo<T>();
        }

        public static bool IsA(this object value, Type baseType)
        {
            return value.IsCastableTo(baseType);
        }

        public static T CastTo<T>(this object value)
        {
            return (T)value;
        }

        public static bool IsCastableTo<T>(this object value)
        {
            return value.IsCastableTo(typeof(T));
        }

        /// <summary>
        /// Tests in order: the exact type, then each type GetParentTypes yields, then any integral
        /// value against any enum type whatever the enum's underlying type. A null value or a null
        /// type gives false.
        /// </summary>
        public static bool IsCastableTo(this object value, Type baseType)
        {
            if (value == null)
            {
                return false;
            }

            if (baseType == null)
            {
                return false;
            }

            if (value.GetType() == baseType)
            {
                return true;
            }

            foreach (var type in value.GetType().GetParentTypes())
            {
                if (type == baseType)
                {
                    return true;
                }
            }

            // For example, a boxed int 2 or long 2 counts as castable to any enum. ChangeToType
            // then turns it into that enum with Enum.ToObject.
            if (IsPotentialEnum(value))
            {
                if (baseType.GetTypeInfo().IsEnum)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the eight integral types qualify; char and bool do not.
        /// </summary>
        private static bool IsPotentialEnum(this object value)
        {
            return value is sbyte ||
                   value is byte ||
                   value is short ||
                   value is ushort ||
                   value is int ||
                   value is uint ||
                   value is long ||
                   value is ulong;
        }

        public static bool IsNumeric(this object value)
        {
            return value is sbyte ||
                   value is byte ||
                   value is short ||
                   value is ushort ||
                   value is int ||
                   value is uint ||
                   value is long ||
                   value is ulong ||
                   value is float ||
                   value is double ||
                   value is decimal;
        }

        /// <summary>
        /// Accepts whatever IsCastableTo accepts, and otherwise tries a real Convert.ChangeType and
        /// discards the result. "12" to int passes, while "abc" to int fails with FormatException
        /// and gives false.
        /// </summary>
        public static bool CanChangeToType<T>(this object value)
        {
            if (value == null)
            {
                return false;
            }

            if (value.IsCastableTo<T>())
            {
                return true;
            }

            try
            {
                object test = Convert.ChangeType(value, typeof(T));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static T ChangeToType<T>(this object value)
        {
            return value.ChangeToType<T>(default(T));
        }

        public static T ChangeToType<T>(this object value, T defaultValue)
        {
            // A null value is not castable, so it falls through to CanChangeToType and returns
            // defaultValue. An integral value castable to an enum is converted, since unboxing
            // needs the enum's own underlying type.
            if (value.IsCastableTo<T>())
            {
                return typeof(T).GetTypeInfo().IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)value;
            }

            // For example, "5" to int gives 5, "x" to int with default 7 gives 7, and null always
            // gives the default.
            if (!value.CanChangeToType<T>())
            {
                return defaultValue;
            }

            try
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                // Rethrows only when the caller's default equals default(T), which includes every
                // call through the overload without a default. Otherwise the given default is
                // returned.
                if (Equals(defaultValue, default(T)))
                {
                    throw;
                }

                return defaultValue;
            }
        }

        public static T ConvertTo<T>(this object value)
        {
            return value.ChangeToType<T>();
        }

        public static T ConvertTo<T>(this object value, T defaultValue)
        {
            return value.ChangeToType<T>(defaultValue);
        }

        /// <summary>
        /// Null counts as a match whatever or is.
        /// </summary>
        public static bool IsNullOrEqualTo(this object o, object or)
        {
            if (o.IsNull())
            {
                return true;
            }

            return Equals(o, or);
        }

        /// <summary>
        /// Anything whose ToString is empty counts, so "" is empty but 0 is not, since it prints
        /// "0".
        /// </summary>
        public static bool IsNullOrEmpty(this object o)
        {
            if (o.IsNull())
            {
                return true;
            }

            return string.IsNullOrEmpty(o.ToString());
        }

        /// <summary>
        /// Turns a wildcard pattern into an anchored regex in which * matches any run and ? matches
        /// one character, so "*Ignore*" becomes "^.*Ignore.*$". All other characters match
        /// literally after Regex.Escape.
        /// </summary>
        private static string _WildCardToRegular(string value)
        {
            return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
        }

        /// <summary>
        /// An object with Name "a", a string array Tags holding x and y, and a nested Address gives
        /// Name=a&amp;Tags[0]=x&amp;Tags[1]=y&amp;Address.City=c. Values are joined exactly as
        /// OnValue returns them. A scalar at the top gets an empty key, giving "=value".
        /// </summary>
        public static string ToQueryString(this object obj, Action<QueryStringSerializationOptions> optionsConfiguration = null)
        {
            var options = new QueryStringSerializationOptions();
            if (optionsConfiguration != null)
            {
                optionsConfiguration(options);
            }

            var valueList = obj.ToQueryStringItems(options, new List<object>());
            return string.Join("&", valueList.ToArray());
        }

        private static List<string> ToQueryStringItems<T>(this T obj, QueryStringSerializationOptions options, List<object> processedObjects, string prefix = "") where T : class
        {
            // The default OnValue is stored in the options object and writes DateTime and
            // DateTimeOffset in the round-trip "o" format with the invariant culture. Anything
            // else goes through ToString.
            if (options.OnValue == null)
            {
                options.OnValue = s =>
                {
                    if (s is DateTimeOffset)
                    {
                        return ((DateTimeOffset)s).ToString("o", CultureInfo.InvariantCulture);
                    }

                    if (s is DateTime)
                    {
                        return ((DateTime)s).ToString("o", CultureInfo.InvariantCulture);
                    }

                    return s?.ToString();
                };
            }

            if (options.OnKey == null)
            {
                options.OnKey = s => s;
            }

            var parameters = new List<string>();
            var type = obj.GetType();

            // Primitives and strings are scalars. Other objects are scalars when ToString gives
            // custom text, such as a Guid, that does not start with [ or { and is not the bare
            // type name object.ToString returns.
            var wasNotComplex = type.IsPrimitive || obj is string;
            if (!wasNotComplex)
            {
                var objString = obj.ToString();
                var wasComplex = objString.StartsWith("[") || objString.StartsWith("{");

                wasNotComplex = !wasComplex && objString != obj.GetType().ToString();
            }

            // Any IConvertible value, such as a DateTime, a decimal or an enum, is always a
            // scalar.
            if (obj is IConvertible convertible)
            {
                var asStr = Convert.ChangeType(obj, typeof(string), CultureInfo.InvariantCulture);

                wasNotComplex = true;
            }

            // The scalar test comes first because strings and dictionaries are also sequences.
            // This order keeps a string from being split into characters and a dictionary from
            // being written as indexed entries.
            if (wasNotComplex)
            {
                parameters.Add(prefix + "=" + options.OnValue(obj));
            }
            else if (obj is System.Collections.IDictionary dct)
            {
                foreach (var key in dct.Keys)
                {
                    // Dictionary entries use the raw key without the prefix.
                    parameters.Add($"{key}={options.OnValue(dct[key])}");
                }
            }
            else if (obj is System.Collections.IEnumerable itr)
            {
                var i = 0;
                foreach (var subobj in itr)
                {
                    // Sequence elements get indexed keys such as "Items[0]", recursing so elements
                    // can be scalars or objects; a null element is skipped like a null property.
                    if (subobj != null)
                        parameters.AddRange(
                            ToQueryStringItems(subobj, options, processedObjects, $"{prefix}[{i}]")
                        );
                    i++;
                }
            }
            else
            {
                // Only plain objects are recorded. Contains uses Equals, so an object already
                // seen, or one equal to it, adds nothing; this ends cycles and writes a shared
                // object only once.
                if (processedObjects.Contains(obj))
                {
                    return parameters;
                }

                processedObjects.Add(obj);

                foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var attributes = p.GetCustomAttributes().Select(c => c.GetType().AssemblyQualifiedName).ToArray();

                    // With the default list, a property is dropped if any of its attributes has an
                    // assembly-qualified name containing "Ignore", such as Json.NET's
                    // JsonIgnoreAttribute. Matching is case-sensitive.
                    if (options.AttributesToIgnore.Where(s => !string.IsNullOrWhiteSpace(s)).Any(s => attributes.Contains(s) || attributes.Any(a => Regex.IsMatch(a, _WildCardToRegular(s)))))
                    {
                        continue;
                    }

                    // Names match exactly or by wildcard, case-sensitive, so "Pass*" drops
                    // Password and PassHash.
                    if (options.PropertiesToIgnore.Where(s => !string.IsNullOrWhiteSpace(s)).Any(s => string.Equals(p.Name, s) || Regex.IsMatch(p.Name, _WildCardToRegular(s))))
                    {
                        continue;
                    }

                    var val = p.GetValue(obj, new object[0]);
                    // A null property writes no pair at all.
                    if (val == null)
                    {
                        continue;
                    }

                    var subType = val.GetType();

                    // Nested properties, collections among them, join with a dot, such as
                    // "Address.City" or "Parent.Items[0]"; top-level names get no leading dot.
                    var newPrefix = prefix;
                    if (!string.IsNullOrWhiteSpace(newPrefix))
                    {
                        newPrefix += ".";
                    }

                    parameters.AddRange(ToQueryStringItems(val, options, processedObjects, newPrefix + p.Name));
                }
            }

            return parameters;
        }
    }
}
