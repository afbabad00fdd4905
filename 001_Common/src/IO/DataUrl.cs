/*
 * Holds a content type and a Base64 payload, and converts between data-URL strings, raw Base64
 * strings, byte arrays, streams and Uri. Conversions into a DataUrl go through Parse and
 * conversions out of it use ToString or the Base64 payload. Equality and hashing compare the
 * ToString form, so a DataUrl also equals the matching string.
 */
using System;

namespace Common.IO
{
    // https://en.wikipedia.org/wiki/Data_URI_scheme
    public sealed class DataUrl
    {
        public string ContentType { get; private set; }

        /// <summary>
        /// RFC 4648 Base64 set
        /// </summary>
        public string Base64 { get; private set; }


        /// <summary>
        /// Returns null for null or blank input. Input not starting with "data" is kept as raw
        /// Base64 with an empty content type, so "AAAA" later prints as "data:;base64,AAAA".
        /// </summary>
        public static DataUrl Parse(string inputString)
        {
            if (string.IsNullOrWhiteSpace(inputString)) return null;
            if (!inputString.StartsWith("data"))
                return new DataUrl
                {
                    Base64 = inputString,
                    ContentType = string.Empty
                };
            // Splitting "data:image/png;base64,AAAA" on ':', ';' and ',' gives exactly four parts,
            // with the content type at index 1 and the payload at index 3; any extra parameter
            // adds parts and throws.
            var dataString = inputString.Split(':', ';', ',');
            if (dataString.Length != 4) throw new ArgumentException("Invalid data url format");
            return new DataUrl
            {
                ContentType = dataString[1],
                Base64 = dataString[3]
            };
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is DataUrl dataUrl)
                return dataUrl.ToString().Equals(ToString());
            if (obj is string objString)
                return objString.Equals(ToString());
            return base.Equals(obj);
        }

        public override string ToString()
        {
            return $"data:{ContentType};base64,{Base64}";
        }

        public static implicit operator DataUrl(string value)
        {
            return Parse(value);
        }

        public static implicit operator string(DataUrl value)
        {
            return value?.ToString();
        }

        /// <summary>
        /// The bytes become Base64 and pass through Parse, so the result has an empty content type.
        /// </summary>
        public static implicit operator DataUrl(byte[] value)
        {
            if (value is null) return null;
            return Parse(Convert.ToBase64String(value));
        }

        /// <summary>
        /// A null stream gives null through ToBase64 and Parse.
        /// </summary>
        public static implicit operator DataUrl(System.IO.Stream value)
        {
            return Parse(value?.ToBase64());
        }

        public static implicit operator byte[](DataUrl value)
        {
            return value is null ? null : Convert.FromBase64String(value.Base64);
        }

        public static implicit operator Uri(DataUrl value)
        {
            return value is null ? null : new Uri(value.ToString());
        }

        public static implicit operator System.IO.Stream(DataUrl value)
        {
            // The MemoryStream wraps the bytes decoded by the byte[] conversion above.
            return value is null ? null : new System.IO.MemoryStream(value);
        }
    }
}
