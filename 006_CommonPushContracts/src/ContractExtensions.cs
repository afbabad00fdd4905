/*
 * Converts a model property to and from JSON text so an entity can keep it in a string-backed
 * member. Both methods use the model only as the extension target and act through the getter or
 * setter passed in. GetSerialized returns null for a default value. SetSerialized gives the setter
 * a fresh new T() whenever the text is null, reads back as default, or fails to parse.
 */
using System;
using Common.Data;
using Newtonsoft.Json;

namespace Common.Push.Contracts
{
    public static class ContractExtensions
    {
        public static string GetSerialized<T>(this IIdentityModel model, Func<T> propertyGetter)
            where T : new()
        {
            var value = propertyGetter();
            // For a reference type the default is null, so a null list or content yields null text
            // rather than the JSON literal "null".
            if (Equals(value, default(T)))
            {
                return null;
            }

            // Ignore skips properties that would loop back to an object already being written, and
            // Auto writes type names only where a value's runtime type differs from its declared
            // type.
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto
            });
        }

        public static void SetSerialized<T>(
            this IIdentityModel model,
            string value,
            Action<T> propertySetter,
            T defaultValue = default(T))
            where T : new()
        {
            if (value is null)
            {
                propertySetter(new T());
                return;
            }

            try
            {
                var deserialized = JsonConvert.DeserializeObject<T>(value, new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    TypeNameHandling = TypeNameHandling.None
                });
                // Text such as "null" deserializes to the default, which is replaced here so the
                // property is not left null.
                if (Equals(deserialized, default(T)))
                {
                    deserialized = new T();
                }

                propertySetter(deserialized);
            }
            catch (Exception)
            {
                // The setter also runs inside the try, so an exception from parsing or from the
                // setter falls back to a new instance.
                propertySetter(new T());
            }
        }
    }
}
