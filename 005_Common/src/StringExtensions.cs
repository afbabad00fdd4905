using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Common.Collections;

namespace Common
{
    /// <summary>
    /// String extensions - big collection of various String type extensions taken from various projects
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Verifies whether a string can be parsed to an integer
        /// </summary>
        /// <param name="s">the string to evaluate</param>
        /// <returns>true if the string can be converted to an integer, false otherwise</returns>
        public static bool IsInteger(this string s)
        {
            try
            {
                Convert.ToInt64(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Verifies whether a string can be parsed to a float
        /// </summary>
        /// <param name="s">the string to evaluate</param>
        /// <returns>true if the string can be converted to a float, false otherwise</returns>
        public static bool IsNumber(this string s)
        {
            try
            {
                Convert.ToSingle(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool StartsWithIgnoreCase(this string s1, string s2)
        {

            if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2))
            {
                return false;
            }

            if (s2.Length > s1.Length)
            {
                return false;
            }

            return (0 == string.Compare(s1, 0, s2, 0, s2.Length, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Determines whether the given string is equal to the specified string
        /// </summary>
        /// <param name="str">the current string</param>
        /// <param name="otherString">the other string to use for comparison</param>
        /// <returns>
        ///     true if both strings are case sensitively equal; false otherwise
        /// </returns>
        public static bool EqualTo(this string str, string otherString)
        {
            return str.EqualTo(otherString, true);
        }

        /// <summary>
        /// Determines whether the given string is equal to the specified string
        /// </summary>
        /// <param name="str">the current string</param>
        /// <param name="otherString">the other string to use for comparison</param>
        /// <param name="case_sensitive">
        ///     true to perform a case sensitive comparison; 
        ///     false to perform an insensitive comparison
        /// </param>
        /// <returns>
        ///     true if both strings are equal; false otherwise
        /// </returns>
        public static bool EqualTo(this string str, string otherString, bool case_sensitive)
        {
            if (str.IsNull())
            {
                return false;
            }

            if (otherString.IsNull())
            {
                return false;
            }

            if (!case_sensitive)
            {
                return (str.ToLower().Equals(otherString.ToLower()));
            }

            return str.Equals(otherString);
        }

        public static bool EqualTo(this string str, string otherString,
            bool case_sensitive, bool allowWildcards)
        {
            if (!allowWildcards)
            {
                return str.EqualTo(otherString, case_sensitive);
            }

            if (str.IsNull())
            {
                return false;
            }

            if (otherString.IsNull())
            {
                return false;
            }

            var regurgitatedOtherString =
                "^" +
                Regex.Escape(otherString).
                Replace("\\*", ".*").
                Replace("\\?", ".") +
                "$";

            var regex = case_sensitive
                                ? new Regex(regurgitatedOtherString)
                                : new Regex(regurgitatedOtherString, RegexOptions.IgnoreCase);

            return regex.IsMatch(str);
        }

        /// <summary>
        /// Determines whether the given string is Html formatted
        /// </summary>
        /// <param name="str">the string</param>
        /// <returns>true if the string is Html formatted</returns>
        public static bool IsHTML(this string str)
        {
            return str.ContainsAny(new string[] { "<html>", "<body>", "<head>", "<p>" });
        }

        /// <summary>
        /// Determines whether the given string is Xml formatted
        /// </summary>
        /// <param name="str">the string</param>
        /// <returns>true if the string is Xml formatted</returns>
        public static bool IsXML(this string str)
        {
            return str.StartsWith("<?xml");
        }

        /// <summary>
        /// Splits the exact.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="separators">The seps.</param>
        /// <returns></returns>
        public static string[] SplitExact(this string str, params string[] separators)
        {
            return str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Converts a string to a number. Any character is removed
        /// except the '.' and numbers.
        /// </summary>
        /// <param name="str">the string to convert</param>
        /// <returns>a converted number or null if the string is empty</returns>
        public static double? ToNumeric(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            return double.Parse(
                new string(
                    str.Where(ch =>
                        char.IsNumber(ch) || ch == '.'
                    ).ToArray()
                )
            );
        }

        /// <summary>
        /// Converts a string to a double.
        /// </summary>
        /// <param name="str">the string to convert to double</param>
        /// <returns>a double or null if the string given is an empty string</returns>
        public static double? ToDouble(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            return double.Parse(str);
        }

        /// <summary>
        /// Converts a string to a decimal.
        /// </summary>
        /// <param name="str">the string to convert to a decimal</param>
        /// <returns>a decimal or null if the string given is an empty string</returns>
        public static decimal? ToDecimal(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            return Convert.ToDecimal(str);
        }

        /// <summary>
        /// Converts a string to a float
        /// </summary>
        /// <param name="str">the string to convert to a float</param>
        /// <returns>a float or null if the string is empty</returns>
        public static float? ToFloat(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return Convert.ToSingle(str);
        }

        /// <summary>
        /// Converts a string to an 16bit integer
        /// </summary>
        /// <param name="str">the string to convert</param>
        /// <returns>16bit integer representing the string or null
        /// if the string is empty</returns>
        public static short? ToInt16(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return Convert.ToInt16(str);
        }

        /// <summary>
        /// Converts a string to an integer
        /// </summary>
        /// <param name="str">the string to convert</param>
        /// <returns>integer representing the string or null
        /// if the string is empty</returns>
        public static int? ToInt32(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return Convert.ToInt32(str);
        }

        /// <summary>
        /// Converts a string to a long
        /// </summary>
        /// <param name="str">the string to convert</param>
        /// <returns>a long or null if the string is empty</returns>
        public static long? ToLong(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            return Convert.ToInt64(str);
        }

        /// <summary>
        /// Shortens the current string to the specified number of characters
        /// and adds triling chars if necessary
        /// </summary>
        /// <param name="str">the string to shorten</param>
        /// <param name="length">the length to shorten the string to</param>
        /// <param name="trails">the chars to add if we have reached the length.
        /// Example: "My string".Shorten(7,"...") returns "My s..."</param>
        /// <returns>a short string with specified length</returns>
        public static string Shorten(this string str, int length, string trails)
        {
            if (str.IsNull())
            {
                return str;
            }

            if (str.Length <= length)
            {
                return str;
            }

            // if the user specified no chars to add
            // replace with an empty string
            if (trails == null)
            {
                trails = string.Empty;
            }

            return str.Substring(0, length - trails.Length) + trails;
        }

        /// <summary>
        /// Verifies whether the current string contains all of the
        /// specified values
        /// </summary>
        /// <param name="str">the string to evaluate the values on</param>
        /// <param name="values">the values to verify on the string</param>
        /// <returns>true if ALL of the values specified are contained within the string,
        /// otherwise false</returns>
        public static bool ContainsAll(this string str, params string[] values)
        {
            return values.All(str.Contains);
        }

        /// <summary>
        /// Verifies whether the current string contains any of the
        /// specified values
        /// </summary>
        /// <param name="str">the string to evaluate the values on</param>
        /// <param name="values">the values to verify on the string</param>
        /// <returns>true if ANY of the values specified are contained within the string,
        /// otherwise false</returns>
        public static bool ContainsAny(this string str, params string[] values)
        {
            return values.Any(str.Contains);
        }

        /// <summary>
        /// Replaces specified substring values with a string value
        /// </summary>
        /// <param name="toReplace">values to replace</param>
        /// <param name="with">replacement string</param>
        /// <returns>the current string with specified replacements performed</returns>
        public static string Replace(this string str, string[] toReplace, string with)
        {
            if (str.IsNull())
            {
                return null;
            }

            var sb = new StringBuilder(str);
            foreach (var s in toReplace)
            {
                sb.Replace(s, with);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replaces specified chars with a char value
        /// </summary>
        /// <param name="this">string scope</param>
        /// <param name="toReplace">values to replace</param>
        /// <param name="with">replacement char</param>
        /// <returns>the current string with specified replacements performed</returns>
        public static string Replace(this string str, char[] toReplace, char with)
        {
            if (str.IsNull())
            {
                return null;
            }

            var sb = new StringBuilder(str);
            foreach (var c in toReplace)
            {
                sb.Replace(c, with);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replaces specified values with a string value
        /// </summary>
        /// <param name="this">string scope</param>
        /// <param name="toReplace">values to replace</param>
        /// <param name="with">replacement string</param>
        /// <returns>the current string with specified replacements performed</returns>
        public static string Replace(this string str, char[] toReplace, string with)
        {
            if (str.IsNull())
            {
                return null;
            }

            var sb = new StringBuilder(str);
            foreach (var c in toReplace)
            {
                sb.Replace(c.ToString(CultureInfo.InvariantCulture), with);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replaces a char value with a string value
        /// </summary>
        /// <param name="this">the string to perform the replacement on</param>
        /// <param name="toReplace">char to replace</param>
        /// <param name="with">replacement string</param>
        /// <returns>the current string with specified replacements performed</returns>
        public static string Replace(this string str, char toReplace, string with)
        {
            return str.Replace(toReplace.ToString(CultureInfo.InvariantCulture), with);
        }

        /// <summary>
        /// Removes substrings from a string
        /// </summary>
        /// <param name="str">the string to perform the removal on</param>
        /// <param name="toRemove">list of values to remove from the current string</param>
        /// <returns>the current string with specified removals performed</returns>
        public static string Remove(this string str, params string[] toRemove)
        {
            return str.Replace(toRemove, string.Empty);
        }

        /// <summary>
        /// Removes chars from a string
        /// </summary>
        /// <param name="str">the string to perform the removal on</param>
        /// <param name="toRemove">list of values to remove from the current string</param>
        /// <returns>the current string with specified removals performed</returns>
        public static string Remove(this string str, params char[] toRemove)
        {
            return str.Replace(toRemove, string.Empty);
        }

        /// <summary>
        /// Gets the number of words in the string.
        /// </summary>
        /// <param name="str">the string to count the words in</param>
        /// <returns>the number of words the current string has</returns>
        /// <remarks>
        ///     uses the ToWords extension to retrieve the words
        /// </remarks>
        public static int WordCount(this string str)
        {
            return str.ToWords().Length;
        }

        /// <summary>
        /// Gets the number of occurences of the specified words within the string
        /// </summary>
        /// <param name="str">the string to perform the counting in</param>
        /// <param name="words">the words to search for within the string</param>
        /// <returns>a total count of occurences for each word</returns>
        public static int OccurencesOf(this string str, params string[] words)
        {
            var count = 0;
            foreach (var w in words)
            {
                var sb = new StringBuilder(str);
                while (sb.Length > 0)
                {
                    var next = sb.Length;
                    if (sb.ToString().Contains(w))
                    {
                        next = sb.ToString().IndexOf(w) + w.Length;
                        count += 1;
                    }
                    sb.Remove(0, next);
                }
            }

            return count;
        }

        /// <summary>
        /// Converts a string to an array of words
        /// </summary>
        /// <param name="str">the string to convert to words</param>
        /// <returns>an array of words (string[])</returns>
        public static string[] ToWords(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }

            return str.Split(new[] { ' ', '.', '?' },
                             StringSplitOptions.RemoveEmptyEntries);
        }

        public static IDictionary<string, string> FromConnectionString(this string input)
        {
            var dictionary = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(input)) return dictionary;
            var pairs = input.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var token in pairs)
            {
                var pair = token.Trim().Split(new[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length > 1)
                {
                    dictionary[pair[0]] = pair[1];
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Returns String.Empty if null
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ValueOrEmpty(this string str)
        {
            if (str == null) return string.Empty;
            return str;
        }

        public static Guid AsGuid(this string s)
        {
            return new Guid(s);
        }

        public static bool IsGuid(this string s)
        {
            var result = Guid.Empty;
            return Guid.TryParse(s, out result);
        }

        #region ToCamelCase
        /// <summary>
        /// Converts a string to the camel case syntax
        /// for instance, TryParse would be converted to 'tryParse'
        /// </summary>
        /// <param name="value">the string to convert</param>
        /// <returns>the converted string</returns>
        public static string ToCamelCase(this string value)
        {
            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }
        #endregion

        #region FromCamelCase
        /// <summary>
        /// Takes a camel cased string and converts it to a string
        /// with the specified separator in between each determind 'word'
        /// </summary>
        /// <param name="value">the camel cased input string</param>
        /// <param name="separator">the separator to use after each word in the string</param>
        /// <returns></returns>
        public static string FromCamelCase(this string value, string separator = " ")
        {
            if (value == null)
            {
                return value;
            }

            if (value.Length < 2)
            {
                return value.ToUpper();
            }

            string result = value.Substring(0, 1).ToUpper();

            for (int i = 1; i < value.Length; i++)
            {
                if (char.IsUpper(value[i]))
                {
                    result += separator;
                }

                result += value[i];
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Takes Pascal Case string and returns a seperated string
        /// based on the specified characters - default is ' '
        /// </summary>
        /// <param name="str"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string UnPascalCase(this string str, string separator = " ")
        {
            var newWord = new StringBuilder();
            int index = 0;
            foreach (char c in str)
            {
                var nextChar = str.GetAtIndex(index + 1);
                if (char.IsUpper(c) && !char.IsUpper(nextChar))
                {
                    newWord.Append(string.Concat(separator, c));
                }
                else
                {
                    newWord.Append(c);
                }

                index++;
            }

            return newWord.ToString().Trim();
        }

        /// <summary>
        /// Unpascals it.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="separator">The separator.</param>
        /// <returns></returns>
        public static string FromPascalCase(this string str, string separator = " ")
        {
            return str.UnPascalCase(separator);
        }

        /// <summary>
        /// Helper method to return String.Empty if null.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string EmptyIfNull(this string s)
        {
            return s.IsNull() ? string.Empty : s;
        }

        /// <summary>
        /// Returns a default value if the value is the type's default
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="s"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T ValueOrDefault<T>(this T s, T defaultValue)
        {
            if (object.Equals(default(T), s)) return defaultValue;
            return s;
        }

        /// <summary>
        /// Converts a string to a nullable value
        /// </summary>
        /// <example>
        /// var src = 10.01d;
        /// var result = src.ToString().ToNullable&lt;decimal&gt;();
        /// </example>
        /// <typeparam name="T">value type</typeparam>
        /// <param name="s">string value</param>
        /// <returns>nullable value</returns>
        public static T? ToNullable<T>(this string s) where T : struct
        {
            T? result = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    var conv = TypeDescriptor.GetConverter(typeof(T));
                    result = (T)conv.ConvertFrom(s);
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }

        public static object ParseToObject(this string input, params CultureInfo[] cultures)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            input = input.Trim();
            var availableCultures = new List<CultureInfo>();
            if (cultures != null)
            {
                availableCultures.AddRange(cultures);
            }

            if (!availableCultures.Any())
            {
                availableCultures.Add(CultureInfo.GetCultureInfo("en-CA"));
                availableCultures.Add(CultureInfo.GetCultureInfo("en-US"));
                availableCultures.Add(CultureInfo.GetCultureInfo("en-ZA"));
                availableCultures.Add(CultureInfo.InvariantCulture);
                var invariantCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                invariantCulture.NumberFormat.NumberGroupSeparator = " ";
                availableCultures.Add(invariantCulture);
            }

            foreach (var c in availableCultures)
            {
                if (IsPossibleNumber(input, c) && int.TryParse(input, NumberStyles.Any, c, out var intResult))
                {
                    return intResult;
                }

                if (IsPossibleNumber(input, c) && long.TryParse(input, NumberStyles.Any, c, out var longResult))
                {
                    return longResult;
                }

                if (IsPossibleNumber(input, c) && decimal.TryParse(input, NumberStyles.Any, c, out var decimalResult))
                {
                    return decimalResult;
                }

                if (IsPossibleNumber(input, c) && double.TryParse(input, NumberStyles.Any, c, out var doubleResult))
                {
                    return doubleResult;
                }

                if (IsPossibleNumber(input, c) && float.TryParse(input, NumberStyles.Any, c, out var floatResult))
                {
                    return floatResult;
                }

                if (bool.TryParse(input, out var boolResult))
                {
                    return boolResult;
                }

                if (IsPossibleDate(input, c) && DateTimeOffset.TryParse(input, c, DateTimeStyles.AssumeUniversal, out var dateTimeOffset))
                {
                    return dateTimeOffset;
                }

                if (IsPossibleDate(input, c) && DateTime.TryParse(input, c, DateTimeStyles.AssumeUniversal, out var dtResult))
                {
                    return dtResult;
                }

                if (Guid.TryParse(input, out var guidResult))
                {
                    return guidResult;
                }
            }

            return input;
        }

        static bool IsPossibleDate(string value, CultureInfo culture)
        {
            if (DateTimeOffset.TryParseExact(value, "O", culture, DateTimeStyles.RoundtripKind, out var _))
            {
                return true;
            }

            if (value.Contains(",") || value.Contains("."))
            {
                return false;
            }

            if (value.Contains(" ") && !value.ContainsAny("/", "-", ":"))
            {
                return false;
            }

            return true;
        }

        static bool IsPossibleNumber(string value, CultureInfo culture)
        {
            if (!value.Contains(culture.NumberFormat.NumberGroupSeparator))
            {
                return true;
            }

            var sections = value.Split(new[] { culture.NumberFormat.NumberGroupSeparator, culture.NumberFormat.NumberDecimalSeparator }, StringSplitOptions.None);
            if (sections.Length <= 1)
            {
                return true;
            }

            return sections.Any(x => culture.NumberFormat.NumberGroupSizes.Contains(x.Length));
        }
    }
}
