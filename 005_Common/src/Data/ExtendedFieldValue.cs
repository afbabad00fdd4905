/*
 * Holds one keyed value of any type alongside typed copies used as database index columns, plus
 * audit and soft-delete fields. Each assignment to Value, including through the key/value
 * constructor, clears all four indexed columns and refills the ones matching the value's runtime
 * type. Readers get the value as JSON, as text, as raw ToString output, or converted to a
 * requested type by trying a direct cast, then JSON deserialization, then Convert.ChangeType.
 */
using System;
using Common.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace Common.Data
{
    public class ExtendedFieldValue : IdentityModel<string>, ICreatedOn, ILastModifiedOn, ISoftDelete, IDeleted, IDeletedOn, IExtendedFieldValue
    {
        private object _value;

        public DateTimeOffset CreatedOn { get; set; } = DateTimeOffset.UtcNow;

        public DateTimeOffset? LastModifiedOn { get; set; } = DateTimeOffset.UtcNow;

        public bool Active { get; set; } = true;

        public ExtendedFieldValue() 
        {

        }

        public ExtendedFieldValue(string key, object value)
        {
            this.Key = key;
            this.Value = value;
        }

        public string Key { get; set; }

        // For indexing in database:
        public string IndexedString { get; set; }
        public decimal? IndexedNumber { get; set; }
        public DateTimeOffset? IndexedDateTime { get; set; }
        public bool? IndexedBoolean { get; set; }


        public object Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
                MakeIndexableValue(value);
            }
        }

        public bool Deleted { get; set; }

        public DateTimeOffset? DeletedOn { get; set; }

        /// <summary>
        /// Text already recognised by IsJson is returned as is; anything else is serialized, with
        /// type names added where runtime and declared types differ and reference loops skipped
        /// rather than failing.
        /// </summary>
        public string GetValueAsJson()
        {
            if (Value.IsJson())
                return this.Value.ToString();

            return JsonConvert.SerializeObject(this.Value, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        public string GetValueAsString()
        {
            if (this.Value is string valueString)
            {
                if (this.Value.IsJsonString())
                    return this.GetValueAs<string>();

                if (this.Value.IsJsonObject())
                    return GetValueAsJson();

                return valueString; 
            }

            // Non-string values use ToString; a null Value yields null.
            return this.Value?.ToString();
        }

        public string GetValueAsRaw()
        {
            return this.Value?.ToString();
        }

        /// <summary>
        /// Null gives defaultValue, a value already of type T is cast, a JToken is serialized to
        /// text first, text is deserialized, and anything left goes to Convert.ChangeType. Example:
        /// Value 5L with T int skips JSON and converts to 5.
        /// </summary>
        private T GetValueAs<T>(JsonSerializerSettings settings, T defaultValue = default)
        {
            if (Value == null) return defaultValue;

            var strict = settings.MissingMemberHandling == MissingMemberHandling.Error;
            var data = Value;

            if(data is T) return (T)data;
            if (data is JToken token)
                data = JsonConvert.SerializeObject(token, settings);

            if (data is string jsonString)
            {
                try
                {
                    var success = true;
                    // In lenient mode each serializer error is marked handled and the partial
                    // result is returned; in strict mode errors stay unhandled, Json.NET throws,
                    // and the catch rethrows.
                    settings.Error = (sender, args) =>
                    {
                        success = !strict;
                        args.ErrorContext.Handled = !strict;
                    };
                    var result = JsonConvert.DeserializeObject<T>(jsonString, settings);
                    if (success) return result;
                }
                catch
                {
                    // Lenient failures fall through to Convert.ChangeType, which uses the original
                    // Value rather than the serialized JToken text.
                    if (strict)
                        throw;
                    // otherwise, fallthrough:
                }
            }

            var tType = typeof(T);
            // ChangeType cannot target Nullable<T>, so int? is converted as int.
            var conversionType = Nullable.GetUnderlyingType(tType) ?? tType;

            return (T)Convert.ChangeType(this.Value, conversionType);
        }

        public T GetValueAs<T>(T defaultValue = default, bool strict = false)
        {
            return GetValueAs<T>(new JsonSerializerSettings { 
                TypeNameHandling = strict ? TypeNameHandling.Auto : TypeNameHandling.None, 
                MissingMemberHandling = strict ? MissingMemberHandling.Error : MissingMemberHandling.Ignore, 
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore 
            }, defaultValue);
        }

        /// <summary>
        /// Strings go to IndexedString through Shorten(450, ""); other values keep their ToString
        /// text there besides any typed column. DateTime converts using its Kind, so local and
        /// unspecified times get the local offset. Convert.ToDecimal throws OverflowException for
        /// NaN, infinity or out-of-range doubles and floats, after Value is already stored.
        /// </summary>
        private void MakeIndexableValue(object input)
        {
            // Clear all columns first
            this.IndexedString = null;
            this.IndexedNumber = null;
            this.IndexedDateTime = null;
            this.IndexedBoolean = null;

            if (input == null) return;

            this.IndexedString = input.ToString();

            if (input is string inputAsString)
                this.IndexedString = inputAsString.Shorten(450, "");

            if (input is DateTime inputDateTime)
                this.IndexedDateTime = (DateTimeOffset)inputDateTime;

            if (input is DateTimeOffset inputDateTimeOffset)
                this.IndexedDateTime = inputDateTimeOffset;

            if (input is short inputShort)
            {
                this.IndexedNumber = inputShort;
            }

            if (input is int inputInt)
            {
                this.IndexedNumber = inputInt;
            }

            if (input is long inputLong)
            {
                this.IndexedNumber = inputLong;
            }

            if (input is double inputDouble)
            {
                this.IndexedNumber = Convert.ToDecimal(inputDouble);
            }

            if (input is float inputFloat)
            {
                this.IndexedNumber = Convert.ToDecimal(inputFloat);
            }

            if (input is decimal inputDecimal)
            {
                this.IndexedNumber = inputDecimal;
            }

            if (input is bool inputBoolean)
            {
                this.IndexedBoolean = inputBoolean;
            }
        }

        /// <summary>
        /// Copies every mapped property for use in LINQ queries, and null stays null. Value comes
        /// last, so when compiled and run in memory its setter recomputes the indexed columns from
        /// Value, overriding the copies above.
        /// </summary>
        public static Expression<Func<ExtendedFieldValue, ExtendedFieldValue>> ProjectionToSelf => ef => ef == null ? null : new ExtendedFieldValue
        {
            Id = ef.Id,
            Active = ef.Active,
            CreatedOn = ef.CreatedOn,
            DeletedOn = ef.DeletedOn,
            Deleted = ef.Deleted,
            IndexedBoolean = ef.IndexedBoolean,
            IndexedDateTime = ef.IndexedDateTime,
            IndexedNumber = ef.IndexedNumber,
            IndexedString = ef.IndexedString,
            Key = ef.Key,
            LastModifiedOn = ef.LastModifiedOn,
            Value = ef.Value
        };
    }
}
